// Stand-in for XLabs.IoC: SimpleContainer (register instances, hand out its resolver) and the static Resolver.
using System;
using System.Collections.Generic;

namespace XLabs.Ioc
{
	public interface IResolver
	{
		T Resolve<T>() where T : class;
	}

	public class SimpleContainer : IResolver
	{
		readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

		public SimpleContainer Register<T>(T instance) where T : class
		{
			services[typeof(T)] = instance;
			return this;
		}

		public IResolver GetResolver()
		{
			return this;
		}

		public T Resolve<T>() where T : class
		{
			return services.TryGetValue(typeof(T), out var service) ? (T)service : null;
		}
	}

	public static class Resolver
	{
		static IResolver current;

		public static void SetResolver(IResolver resolver)
		{
			current = resolver;
		}

		public static T Resolve<T>() where T : class
		{
			if (current == null)
				throw new InvalidOperationException("IResolver not set");
			return current.Resolve<T>();
		}
	}
}
