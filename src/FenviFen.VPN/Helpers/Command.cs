/*
 * ICommand built from delegates that take an object parameter; the parameterless overloads wrap
 * the action so the parameter is ignored. With no canExecute given, CanExecute is always true.
 * CanExecuteChanged is forwarded to CommandManager.RequerySuggested, so WPF re-queries commands on
 * its own input events.
 */
using System;
using System.Windows.Input;

namespace FenviFen.VPN.Helpers;

public class Command : ICommand
{
    public event EventHandler? CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }

    private readonly Func<object, bool> _canExecute;
    private readonly Action<object> _execute;

    public Command(Action<object> execute) =>
        _execute = execute ?? throw new ArgumentNullException(nameof(execute));

    public Command(Action execute)
        : this(new Action<object>(o => execute.Invoke()))
    {
        // The wrapping lambda is never null even when execute is, so this check, which runs after
        // the chained constructor, is what rejects a null action.
        if (execute is null)
        {
            throw new ArgumentNullException(nameof(execute));
        }
    }

    public Command(Action<object> execute,
                   Func<object, bool> canExecute)
        : this(execute) =>
            _canExecute = canExecute ?? throw new ArgumentNullException(nameof(canExecute));


    /// <summary>
    /// Both wrappers are non-null whatever is passed in, so the checks below are the ones that
    /// reject null arguments.
    /// </summary>
    public Command(Action execute, Func<bool> canExecute)
        : this(new Action<object>(o => execute.Invoke()),
            new Func<object, bool>(o => canExecute.Invoke()))
    {
        if (execute is null)
        {
            throw new ArgumentNullException(nameof(execute));
        }

        if (canExecute is null)
        {
            throw new ArgumentNullException(nameof(canExecute));
        }
    }

    public bool CanExecute(object parameter) =>
        _canExecute == null || _canExecute(parameter);

    public void Execute(object parameter) => _execute(parameter);
}
