/*
 * Shows MessageView as a dialog with a title and a value in its text box. When the dialog is closed
 * with OK, TextValue is raised with the text the box then holds.
 */
using FenviFen.VPN.MVVM.View;
using System;

namespace FenviFen.VPN.Services;

public class ManagerMessageView
{
    public event Action<string> TextValue;

    private readonly string _title;
    private readonly string _value;

    public ManagerMessageView(string title, string value)
    {
        _title = title;
        _value = value;
    }

    public void MessageShowDialog()
    {
        MessageView messageView = new MessageView { Title = _title };
        messageView.ValueBox.Text = _value;

        if (messageView.ShowDialog() is true)
        {
            TextValue?.Invoke(messageView.ValueBox.Text);
        }
    }
}
