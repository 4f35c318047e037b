/*
 * Typed form of Command: the object parameter from WPF is cast to T before either delegate sees
 * it, so a parameter of another type throws InvalidCastException. The parameterless overloads
 * ignore the parameter, and CanExecuteChanged likewise uses CommandManager.RequerySuggested.
 */
using System;
using System.Windows.Input;

namespace FenviFen.VPN.Helpers;

public class CommandType<T> : ICommand
{
    public event EventHandler? CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }

    private readonly Func<T, bool> _canExecute;
    private readonly Action<T> _execute;

    public CommandType(Action<T> execute) =>
        _execute = execute ?? throw new ArgumentNullException(nameof(execute));

    public CommandType(Action execute)
        : this(new Action<T>(o => execute.Invoke()))
    {
        if (execute is null)
        {
            throw new ArgumentNullException(nameof(execute));
        }
    }

    public CommandType(Action<T> execute,
                   Func<T, bool> canExecute)
        : this(execute) =>
            _canExecute = canExecute ?? throw new ArgumentNullException(nameof(canExecute));


    public CommandType(Action execute, Func<bool> canExecute)
        : this(new Action<T>(o => execute.Invoke()),
            new Func<T, bool>(o => canExecute.Invoke()))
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


    public bool CanExecute(object parameter)
    {
        if (_canExecute is null)
        {
            return true;
        }

        // A null cannot be unboxed to a value-type T, so canExecute receives default(T) instead,
        // for example 0 when T is int.
        if (parameter is null && typeof(T).IsValueType)
        {
            return _canExecute(default);
        }

        // For reference or nullable types the cast passes null through unchanged.
        return _canExecute((T)parameter);
    }

    /// <summary>
    /// Unlike CanExecute, a null parameter is not replaced with default(T) here, so a value-type T
    /// needs a non-null parameter.
    /// </summary>
    public void Execute(object parameter) => _execute((T)parameter);
}
