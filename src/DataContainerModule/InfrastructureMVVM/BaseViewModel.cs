/*
 * Base for view models that raise PropertyChanged with the property name taken from a lambda such
 * as () => Status, instead of from a string.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace DataCotainerModule.InfrastructureMVVM
{
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            // Copying the delegate first means the null check and the call use the same handler
            // list.
            var handler = PropertyChanged;
            if (handler != null)
            {
                // The cast works only when the lambda's body is a member access; any other body
                // throws InvalidCastException.
                handler(this, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
            }
        }
    }
}
