/*
 * Base for INotifyPropertyChanged types that raises PropertyChanged by name or from a lambda such
 * as () => Count, whose body must be a property access.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace Telravio.Ui.Base.Bases;

public class PropertyChangedBase : INotifyPropertyChanged
{
	public event PropertyChangedEventHandler? PropertyChanged;

	protected virtual void NotifyPropertyChanged(string propertyName)
	{
		this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	protected virtual void NotifyPropertyChanged<T>(Expression<Func<T>> property)
	{
		NotifyPropertyChanged(GetPropertyName(property));
	}

	public static string GetPropertyName<T>(Expression<Func<T>> property)
	{
		// Fields, method calls and computed expressions fail this check and throw
		// ArgumentException.
		if (property.Body is MemberExpression { Member: PropertyInfo member })
		{
			return member.Name;
		}
		throw new ArgumentException("The lambda expression 'property' should point to a valid Property");
	}
}
