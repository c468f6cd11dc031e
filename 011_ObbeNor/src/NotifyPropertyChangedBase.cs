/*
 * Base for view models that raise PropertyChanged either by name or from a lambda such as () =>
 * IsFinal, whose property name is read from the expression tree.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace ObbeNor
{
    public class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        protected virtual void NotifyPropertyChanged(string propertyName)
        {
            // Copying the handler first keeps a subscriber removed after the null check from
            // causing a null invocation.
            PropertyChangedEventHandler temp = PropertyChanged;

            if (temp != null)
            {
                temp.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected virtual void NotifyPropertyChanged<T>(Expression<Func<T>> property)
        {
            string propertyName = GetPropertyName(property);

            NotifyPropertyChanged(propertyName);
        }
        public static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            // A lambda body that is not a member access throws InvalidCastException here, while a
            // field access reaches the ArgumentException below.
            var memberExpression = (MemberExpression)property.Body;

            var propertyInfo = memberExpression.Member as PropertyInfo;

            if (propertyInfo == null)
            {
                throw new ArgumentException("The lambda expression 'property' should point to a valid Property");
            }
            return propertyInfo.Name;
        }

        public event PropertyChangedEventHandler PropertyChanged;

    }
}
