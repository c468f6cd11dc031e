/*
 * Gives view models a PropertyChanged event and helpers to raise it. The property is named either
 * by a string or by a lambda, and for the lambda the name is read from its expression tree.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace JaltaVik
{
	public class NotifyPropertyChangedBase : INotifyPropertyChanged
	{
		protected virtual void NotifyPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;

			// only fire event if handler is not null  
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}

		protected virtual void NotifyPropertyChanged<T>(Expression<Func<T>> property)
		{
			string propertyName = GetPropertyName<T>(property);
			NotifyPropertyChanged(propertyName);
		}

		public static string GetPropertyName<T>(Expression<Func<T>> property)
		{
			// The lambda body must be a member access, e.g. () => IsFinal. Any other body throws
			// InvalidCastException, and a field instead of a property gives ArgumentException.
			PropertyInfo propertyInfo = ((MemberExpression)property.Body).Member as PropertyInfo;
			if (propertyInfo == null)
				throw new ArgumentException("The lambda expression 'property' should point to a valid Property");

			return propertyInfo.Name;
		}

		#region INotifyPropertyChanged implementation
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
	}
}
