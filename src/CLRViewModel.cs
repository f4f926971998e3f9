/*
 * Implements INotifyPropertyChanged by keeping every subscriber in one combined delegate.
 * OnPropertyChanged wraps a property name in event args and hands them to raise_PropertyChanged,
 * which calls the subscribers with this view model as sender.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

public class CLRViewModel : INotifyPropertyChanged
{
	public virtual event PropertyChangedEventHandler PropertyChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this._PropertyChanged = (PropertyChangedEventHandler)Delegate.Combine(this._PropertyChanged, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this._PropertyChanged = (PropertyChangedEventHandler)Delegate.Remove(this._PropertyChanged, value);
		}
	}

	[SpecialName]
	protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		// The delegate is read into a local once, so a handler removed between the null check and
		// the call cannot cause a call on null.
		PropertyChangedEventHandler propertyChanged = this._PropertyChanged;
		if (propertyChanged != null)
		{
			propertyChanged(sender, e);
		}
	}

	public void OnPropertyChanged(string info)
	{
		this.raise_PropertyChanged(this, new PropertyChangedEventArgs(info));
	}

	private PropertyChangedEventHandler _PropertyChanged;
}
