/*
 * Contract for an object that can be shown and hidden.
 */
namespace FenviFen.VPN.Interfaces;

interface IShowable
{
    void Show();
    void Hide();
}
