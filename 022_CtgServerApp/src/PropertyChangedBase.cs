using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace CtgServerApp
{
  /// <summary>
  /// A base implementation for objects supporting the INotifyPropertyChanged interface.
  /// </summary>
  public class PropertyChangedBase : INotifyPropertyChanged
  {
    /// <summary>Raises the PropertyChanged event.</summary>
    /// <param name="propertyName">Name of the changed property.</param>
    protected virtual void NotifyPropertyChanged(string propertyName) {
      // Copied to a local so a handler removed on another thread between the check and the call
      // cannot cause a null call.
      var pc = PropertyChanged;
      if (pc != null)
        pc(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>Raises the PropertyChanged event.</summary>
    /// <param name="property">Name of the changed property expression.</param>
    protected virtual void NotifyPropertyChanged<T>(Expression<Func<T>> property) {
      string name = GetPropertyName(property);
      this.NotifyPropertyChanged(name);
    }
    
    /// <summary>Gets the name from the property name expression.</summary>
    /// <param name="property">The property name expression.</param>
    /// <returns>The property name extracted from the expression.</returns>
    public static string GetPropertyName<T>(Expression<Func<T>> property)
    {
      // Only the body is inspected; a lambda like () => Foo yields "Foo".
      var lambda = (LambdaExpression) property;

      // A body that is not a member access, such as () => Foo + 1, fails this cast with
      // InvalidCastException, not the ArgumentException below.
      MemberExpression memberExpression = (MemberExpression) lambda.Body;

      // A field access passes the cast above but is rejected here, since only properties are
      // accepted.
      PropertyInfo propertyInfo = memberExpression.Member as PropertyInfo;
      if (ReferenceEquals(propertyInfo, null))
      {
        throw new ArgumentException("The lambda expression 'property' should point to a valid Property");
      }

      return propertyInfo.Name;
    }

    /// <summary>Event raised when a property on this object has a new value.</summary>
    public event PropertyChangedEventHandler PropertyChanged;
  }
}
