// Stand-in for Rhino Mocks, which no registry serves: only the members that this project's tests
// call, proxying through Castle.Core. A stub answers a call set up with SetupResult with its
// result, remembers property values set on it, and otherwise gives defaults; a partial mock, once
// replayed, runs its class's own code for the rest.
using System;
using System.Collections.Generic;
using Castle.DynamicProxy;

namespace Rhino.Mocks
{
    public class MockRepository : IDisposable
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        private readonly List<Interceptor> interceptors = new List<Interceptor>();

        public T Stub<T>() where T : class
        {
            return Create<T>(false);
        }

        public T PartialMock<T>() where T : class
        {
            return Create<T>(true);
        }

        /// <summary>
        /// Leaving the block replays every mock of this repository.
        /// </summary>
        public IDisposable Record()
        {
            return this;
        }

        public void Dispose()
        {
            interceptors.ForEach(i => i.Replaying = true);
        }

        public void Replay(object mock)
        {
            foreach (Interceptor i in ((IProxyTargetAccessor)mock).GetInterceptors())
            {
                i.Replaying = true;
            }
        }

        private T Create<T>(bool partial) where T : class
        {
            Interceptor interceptor = new Interceptor { Partial = partial };
            interceptors.Add(interceptor);
            return typeof(T).IsInterface ? Generator.CreateInterfaceProxyWithoutTarget<T>(interceptor) : Generator.CreateClassProxy<T>(interceptor);
        }
    }

    internal class Interceptor : IInterceptor
    {
        /// <summary>
        /// The last call made on any mock, which SetupResult.For sets up.
        /// </summary>
        internal static Interceptor Last;
        internal static string LastCall;

        internal readonly Dictionary<string, object> Results = new Dictionary<string, object>();
        internal bool Partial;
        internal bool Replaying;

        public void Intercept(IInvocation invocation)
        {
            string name = invocation.Method.Name;
            object[] args = invocation.Arguments;
            Last = this;
            LastCall = name + "(" + string.Join(",", args) + ")";
            object result;
            if (Results.TryGetValue(LastCall, out result))
            {
                invocation.ReturnValue = result;
            }
            else if (Partial && Replaying && !invocation.Method.IsAbstract)
            {
                invocation.Proceed();
            }
            else if (name.StartsWith("set_"))
            {
                Results["get_" + name.Substring(4) + "()"] = args[0];
            }
            else if (invocation.Method.ReturnType.IsValueType && invocation.Method.ReturnType != typeof(void))
            {
                invocation.ReturnValue = Activator.CreateInstance(invocation.Method.ReturnType);
            }
        }
    }

    public static class SetupResult
    {
        public static MethodOptions<T> For<T>(T ignored)
        {
            return new MethodOptions<T> { Interceptor = Interceptor.Last, Call = Interceptor.LastCall };
        }
    }

    public class MethodOptions<T>
    {
        internal Interceptor Interceptor;
        internal string Call;

        public MethodOptions<T> Return(T result)
        {
            Interceptor.Results[Call] = result;
            return this;
        }
    }
}
