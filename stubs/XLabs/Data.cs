// Stand-in for XLabs.Core's XLabs.Data.ObservableObject: property change notification for view models.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace XLabs.Data
{
	public abstract class ObservableObject : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		protected void NotifyPropertyChanged<T>(Expression<Func<T>> propertyExpression)
		{
			var body = propertyExpression.Body as MemberExpression
				?? (propertyExpression.Body as UnaryExpression)?.Operand as MemberExpression;
			if (body == null)
				throw new ArgumentException("Should be a member access lambda expression", nameof(propertyExpression));
			NotifyPropertyChanged(body.Member.Name);
		}

		protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
		{
			if (Equals(storage, value))
				return false;
			storage = value;
			NotifyPropertyChanged(propertyName);
			return true;
		}
	}
}
