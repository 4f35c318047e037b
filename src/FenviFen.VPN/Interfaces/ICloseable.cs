/*
 * Lets view models close their window without referencing the window type; the load dialog's
 * commands take it as their parameter.
 */
namespace FenviFen.VPN.Interfaces;

public interface ICloseable
{
    void Close();
}
