// Stand-in for UnityConfigurationSection of the Unity.Configuration package (namespace
// Microsoft.Practices.Unity.Configuration; not served here). It is the app.config `unity` section
// read by System.Configuration, and Configure(container) registers what the section's unnamed
// <container> lists, over the served Unity container:
//   <alias alias=".." type=".."/>, <namespace name=".."/>, <assembly name=".."/>
//   <register type=".." mapTo=".." name="..">
//     <lifetime type="singleton"/>   (or transient)
//     <constructor><param name=".." value=".."/> | <param name=".."/> (resolved)</constructor>
//   </register>
// Type names may be aliases, short names found through the namespaces and assemblies, full or
// assembly-qualified names, and generic names such as IFoo`1 or Foo`2[[A],[B]].
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Unity;
using Unity.Injection;
using Unity.Lifetime;

namespace Microsoft.Practices.Unity.Configuration
{
    public class UnityConfigurationSection : ConfigurationSection
    {
        private XElement _section = new XElement("unity");

        protected override void DeserializeSection(XmlReader reader)
        {
            _section = XElement.Load(reader);
        }

        /// <summary>Registers the entries of the unnamed container element in the given container.</summary>
        public IUnityContainer Configure(IUnityContainer container)
        {
            var types = new TypeNameResolver(Children(_section, "alias").ToDictionary(a => Attr(a, "alias"), a => Attr(a, "type")),
                Children(_section, "namespace").Select(n => Attr(n, "name")),
                Children(_section, "assembly").Select(a => Attr(a, "name")));
            var containerElement = Children(_section, "container").FirstOrDefault(c => string.IsNullOrEmpty(Attr(c, "name")))
                ?? throw new ConfigurationErrorsException("The unity section holds no unnamed <container> element.");
            foreach (var entry in Children(containerElement, "register"))
                Register(container, types, entry);
            return container;
        }

        private static void Register(IUnityContainer container, TypeNameResolver types, XElement register)
        {
            var from = types.Resolve(Attr(register, "type") ?? throw new ConfigurationErrorsException("<register> without type."));
            var to = Attr(register, "mapTo") is string mapTo ? types.Resolve(mapTo) : from;
            var lifetimeElement = Children(register, "lifetime").FirstOrDefault();
            var lifetime = lifetimeElement == null ? null : CreateLifetimeManager(Attr(lifetimeElement, "type"));
            // Only the lifetime and constructor children of a register element are read in this
            // stub, so property and method injection elements are silently skipped, unlike
            // Unity.Configuration, which applies them.
            var members = Children(register, "constructor")
                .Select(constructor => (InjectionMember)CreateConstructor(to, Children(constructor, "param").ToList()))
                .ToArray();
            container.RegisterType(from, to, Attr(register, "name"), lifetime, members);
        }

        private static ITypeLifetimeManager CreateLifetimeManager(string? name)
        {
            switch (name?.ToLowerInvariant())
            {
                case null:
                case "":
                case "transient": return new TransientLifetimeManager();
                case "singleton": return new ContainerControlledLifetimeManager();
                // Any lifetime name but singleton and transient throws in this stub, while
                // Unity.Configuration also accepts further aliases such as perthread, hierarchical
                // and external, as well as lifetime manager type names.
                default: throw new ConfigurationErrorsException($"Unknown lifetime type {name}.");
            }
        }

        /// <summary>Picks the constructor whose parameter names are the listed ones and fills each.</summary>
        private static InjectionConstructor CreateConstructor(Type target, List<XElement> parameters)
        {
            var names = parameters.Select(p => Attr(p, "name")).ToList();
            var constructor = target.GetConstructors().FirstOrDefault(c =>
                c.GetParameters().Length == names.Count && c.GetParameters().All(p => names.Contains(p.Name)))
                ?? throw new ConfigurationErrorsException($"{target} has no constructor with the parameters ({string.Join(", ", names)}).");
            // A param is read here only through its value attribute, or else resolved by its
            // parameter type; nested value, dependency, optional or array elements and a param
            // type attribute are ignored, though Unity.Configuration honours them.
            var values = constructor.GetParameters()
                .Select(p => InjectedValue(parameters[names.IndexOf(p.Name)], p.ParameterType))
                .ToArray();
            return new InjectionConstructor(values);
        }

        /// <summary>A literal value converted to the target type, or else the resolved dependency.</summary>
        private static object InjectedValue(XElement element, Type targetType)
            => Attr(element, "value") is string value
                ? TypeDescriptor.GetConverter(targetType).ConvertFromInvariantString(value)
                : new ResolvedParameter(targetType);

        private static IEnumerable<XElement> Children(XElement element, string localName)
            => element.Elements().Where(e => e.Name.LocalName == localName);

        private static string? Attr(XElement element, string name) => element.Attribute(name)?.Value;
    }

    /// <summary>Turns the type names of the section into types.</summary>
    internal class TypeNameResolver
    {
        private readonly Dictionary<string, string> _aliases;
        private readonly List<string> _namespaces;
        private readonly List<Assembly> _assemblies;

        public TypeNameResolver(Dictionary<string, string> aliases, IEnumerable<string> namespaces, IEnumerable<string> assemblies)
        {
            _aliases = aliases;
            _namespaces = namespaces.ToList();
            _assemblies = assemblies.Select(Assembly.Load).ToList();
        }

        public Type Resolve(string typeName)
            => TryResolve(typeName) ?? throw new ConfigurationErrorsException($"The type name or alias {typeName} could not be resolved.");

        public Type? TryResolve(string typeName)
        {
            typeName = typeName.Trim();
            if (_aliases.TryGetValue(typeName, out var aliased))
                return TryResolve(aliased);

            Split(typeName, out var baseName, out var genericArguments, out var assemblyName);
            Type[]? arguments = null;
            if (genericArguments.Count > 0)
            {
                arguments = genericArguments.Select(TryResolve).ToArray();
                if (arguments.Any(a => a == null))
                    return null;
                if (!baseName.Contains('`'))
                    baseName += "`" + arguments.Length;
            }

            var definition = assemblyName != null
                ? Assembly.Load(assemblyName).GetType(baseName)
                : Type.GetType(baseName)
                  ?? _assemblies.Select(a => a.GetType(baseName)).FirstOrDefault(t => t != null)
                  ?? _namespaces.SelectMany(ns => new[] { typeof(object).Assembly }.Concat(_assemblies).Select(a => a.GetType(ns + "." + baseName)))
                      .FirstOrDefault(t => t != null);
            if (definition == null || arguments == null)
                return definition;
            return definition.MakeGenericType(arguments!);
        }

        /// <summary>
        /// "Ns.Foo`2[[A, AsmA],[B]], Asm" -> base "Ns.Foo`2", arguments "A, AsmA" and "B", assembly "Asm".
        /// </summary>
        private static void Split(string typeName, out string baseName, out List<string> genericArguments, out string? assemblyName)
        {
            genericArguments = new List<string>();
            var open = typeName.IndexOf('[');
            var comma = typeName.IndexOf(',');
            if (open < 0 || (comma >= 0 && comma < open))
            {
                baseName = (comma < 0 ? typeName : typeName.Substring(0, comma)).Trim();
                assemblyName = comma < 0 ? null : typeName.Substring(comma + 1).Trim();
                return;
            }
            baseName = typeName.Substring(0, open).Trim();
            var depth = 0;
            var partStart = open + 1;
            var close = typeName.Length;
            for (var i = open; i < typeName.Length; i++)
            {
                var c = typeName[i];
                if (c == '[')
                    depth++;
                else if (c == ']' && --depth == 0)
                {
                    close = i;
                    break;
                }
                if (depth == 1 && (c == ',' || typeName[i + 1] == ']'))
                {
                    var end = c == ',' ? i : i + 1;
                    var part = typeName.Substring(partStart, end - partStart).Trim();
                    if (part.StartsWith("[") && part.EndsWith("]"))
                        part = part.Substring(1, part.Length - 2).Trim();
                    if (part.Length > 0)
                        genericArguments.Add(part);
                    partStart = i + 1;
                }
            }
            var rest = close + 1 < typeName.Length ? typeName.Substring(close + 1).Trim() : "";
            assemblyName = rest.StartsWith(",") ? rest.Substring(1).Trim() : null;
        }
    }
}
