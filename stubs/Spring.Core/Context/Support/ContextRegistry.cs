// Stand-in for Spring.NET (Spring.Core): a small container that builds the objects declared in
// the <spring><objects> section of the program's App.config.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml;
using Castle.DynamicProxy;

namespace Spring.Context.Support
{
    /// <summary>
    /// Hands the configuration section over as its XML.
    /// </summary>
    public class DefaultSectionHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            return section;
        }
    }

    public static class ContextRegistry
    {
        private static IApplicationContext _context;

        /// <summary>
        /// The context of the section "spring/objects", read once.
        /// </summary>
        public static IApplicationContext GetContext()
        {
            lock (typeof(ContextRegistry))
            {
                if (_context == null)
                {
                    _context = new XmlApplicationContext((XmlElement)ConfigurationManager.GetSection("spring/objects"));
                }
                return _context;
            }
        }
    }

    /// <summary>
    /// Builds an object from its &lt;object id type singleton&gt; definition: its constructor-args
    /// (ref or value) in order, and for lookup-methods a subclass whose method returns the named
    /// object. Singletons are built once, on first request.
    /// </summary>
    class XmlApplicationContext : IApplicationContext
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();
        private readonly Dictionary<string, XmlElement> _definitions = new Dictionary<string, XmlElement>();
        private readonly Dictionary<string, object> _singletons = new Dictionary<string, object>();

        public XmlApplicationContext(XmlElement objects)
        {
            foreach (XmlElement definition in objects.GetElementsByTagName("object"))
            {
                _definitions[definition.GetAttribute("id")] = definition;
            }
        }

        public object GetObject(string name)
        {
            XmlElement definition;
            // An unknown name throws ArgumentException in this stub, whereas Spring.NET throws its
            // NoSuchObjectDefinitionException.
            if (!_definitions.TryGetValue(name, out definition))
            {
                throw new ArgumentException("No object named '" + name + "' is defined");
            }
            if (definition.GetAttribute("singleton") == "false")
            {
                return Create(definition);
            }
            // Singletons are built lazily on first request in this stub; a Spring.NET application
            // context creates singletons that are not marked lazy-init when it starts.
            lock (_singletons)
            {
                object instance;
                if (!_singletons.TryGetValue(name, out instance))
                {
                    instance = Create(definition);
                    _singletons[name] = instance;
                }
                return instance;
            }
        }

        private object Create(XmlElement definition)
        {
            Type type = Type.GetType(definition.GetAttribute("type"), true);
            List<object> arguments = new List<object>();
            Dictionary<string, string> lookupMethods = new Dictionary<string, string>();
            foreach (XmlElement child in definition.ChildNodes.OfType<XmlElement>())
            {
                if (child.LocalName == "constructor-arg")
                {
                    // A value argument is passed as its raw string with no type conversion, unlike
                    // Spring.NET, which converts values to the constructor's parameter types.
                    arguments.Add(child.HasAttribute("ref") ? GetObject(child.GetAttribute("ref")) : child.GetAttribute("value"));
                }
                else if (child.LocalName == "lookup-method")
                {
                    lookupMethods[child.GetAttribute("name")] = child.GetAttribute("object");
                }
            }
            if (lookupMethods.Count == 0)
            {
                return Activator.CreateInstance(type, arguments.ToArray());
            }
            return Generator.CreateClassProxy(type, arguments.ToArray(), new LookupMethodInterceptor(this, lookupMethods));
        }

        private class LookupMethodInterceptor : IInterceptor
        {
            private readonly IApplicationContext _context;
            private readonly Dictionary<string, string> _lookupMethods;

            public LookupMethodInterceptor(IApplicationContext context, Dictionary<string, string> lookupMethods)
            {
                _context = context;
                _lookupMethods = lookupMethods;
            }

            public void Intercept(IInvocation invocation)
            {
                string objectName;
                if (_lookupMethods.TryGetValue(invocation.Method.Name, out objectName))
                {
                    invocation.ReturnValue = _context.GetObject(objectName);
                }
                else
                {
                    invocation.Proceed();
                }
            }
        }
    }
}
