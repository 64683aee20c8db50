/*
 * Base class for view models that raise PropertyChanged when a property changes. The property name
 * comes either from the calling member, filled in through CallerMemberName, or from a lambda such
 * as () => Name, whose member name GetPropertyName reads. SetProperty writes the backing field and
 * raises the event only on a real change, returning whether it did.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace GestureSample.ViewModels
{
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        protected ObservableObject() { }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called with no argument from a property setter, the setter's property name is supplied
        /// automatically.
        /// </summary>
        protected virtual void NotifyPropertyChanged([CallerMemberName]string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void NotifyPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            string propertyName = GetPropertyName(propertyExpression);
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying to a local keeps the null check and the call on the same delegate, even if
            // subscribers change in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> propertyExpression)
        {
            string propertyName = GetPropertyName<T>(propertyExpression);

            return SetProperty(ref storage, value, propertyName);
        }

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName]string propertyName = null)
        {
            // Uses the type's default equality, so storing 5 over 5 returns false and raises
            // nothing.
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            this.NotifyPropertyChanged(propertyName);

            return true;
        }


        string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {

            if (propertyExpression == null)
            {
                throw new ArgumentNullException("propertyExpression");
            }

            // check for invalid property expression, meaning that it is not a property expression, so it is not a member access expression.
            if (propertyExpression.Body.NodeType != ExpressionType.MemberAccess)
            {
                // A lambda such as () => a + b is rejected here because its body is not a member
                // access.
                throw new ArgumentException("Should be a member access lambda expression", "propertyExpression");
            }

            var memberExpression = (MemberExpression)(propertyExpression.Body);
            // For () => IsBusy this gives "IsBusy"; a field access would pass too and return the
            // field's name.
            return memberExpression.Member.Name;
        }
    }


}
