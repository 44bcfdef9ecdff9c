// Stand-in for UnityConfigurationSection of the Unity.Configuration package (namespace
// Microsoft.Practices.Unity.Configuration; not served here). It is the app.config `unity` section
// read by System.Configuration, and Configure(container) registers what the section's unnamed
// <container> lists, over the served Unity container:
//   <alias alias=".." type=".."/>, <namespace name=".."/>, <assembly name=".."/>
//   <register type=".." mapTo=".." name="..">
//     <lifetime type="singleton"/>   (or transient, perthread, external, hierarchical, perresolve,
//                                      or a lifetime manager type name)
//     <constructor><param name=".." value=".."/> | <param name=".." dependencyName=".."/>
//                  | <param name=".."><dependency name=".."/></param></constructor>
//     <property name=".." value=".."/>
//   </register>
//   <instance name=".." type=".." value=".."/>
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
            foreach (var entry in containerElement.Elements())
            {
                switch (entry.Name.LocalName)
                {
                    case "register":
                        Register(container, types, entry);
                        break;
                    case "instance":
                        var instanceType = Attr(entry, "type") is string t ? types.Resolve(t) : typeof(string);
                        container.RegisterInstance(instanceType, Attr(entry, "name"), ConvertValue(types, entry, instanceType), new ContainerControlledLifetimeManager());
                        break;
                }
            }
            return container;
        }

        private static void Register(IUnityContainer container, TypeNameResolver types, XElement register)
        {
            var from = types.Resolve(Attr(register, "type") ?? throw new ConfigurationErrorsException("<register> without type."));
            var to = Attr(register, "mapTo") is string mapTo ? types.Resolve(mapTo) : from;
            var lifetimeElement = Children(register, "lifetime").FirstOrDefault();
            var lifetime = lifetimeElement == null ? null : CreateLifetimeManager(types, Attr(lifetimeElement, "type"));
            var members = new List<InjectionMember>();
            foreach (var constructor in Children(register, "constructor"))
                members.Add(CreateConstructor(types, to, Children(constructor, "param").ToList()));
            foreach (var property in Children(register, "property"))
            {
                var name = Attr(property, "name");
                var propertyInfo = to.GetProperty(name) ?? throw new ConfigurationErrorsException($"{to} has no property {name}.");
                members.Add(new InjectionProperty(name, InjectedValue(types, property, propertyInfo.PropertyType)));
            }
            container.RegisterType(from, to, Attr(register, "name"), lifetime, members.ToArray());
        }

        private static ITypeLifetimeManager CreateLifetimeManager(TypeNameResolver types, string? name)
        {
            Type type;
            switch (name?.ToLowerInvariant())
            {
                case null:
                case "":
                case "transient": type = typeof(TransientLifetimeManager); break;
                case "singleton": type = typeof(ContainerControlledLifetimeManager); break;
                case "perthread": type = typeof(PerThreadLifetimeManager); break;
                case "external": type = typeof(ExternallyControlledLifetimeManager); break;
                case "hierarchical": type = typeof(HierarchicalLifetimeManager); break;
                case "perresolve": type = typeof(PerResolveLifetimeManager); break;
                default: type = types.TryResolve(name!) ?? typeof(LifetimeManager).Assembly.GetType(typeof(LifetimeManager).Namespace + "." + name)
                        ?? throw new ConfigurationErrorsException($"Unknown lifetime type {name}."); break;
            }
            return (ITypeLifetimeManager)Activator.CreateInstance(type);
        }

        /// <summary>Picks the constructor whose parameter names are the listed ones and fills each.</summary>
        private static InjectionConstructor CreateConstructor(TypeNameResolver types, Type target, List<XElement> parameters)
        {
            var names = parameters.Select(p => Attr(p, "name")).ToList();
            var constructor = target.GetConstructors().FirstOrDefault(c =>
                c.GetParameters().Length == names.Count
                && c.GetParameters().All(p => names.Contains(p.Name)
                    && (Attr(parameters[names.IndexOf(p.Name)], "type") is not string t || types.Resolve(t) == p.ParameterType)))
                ?? throw new ConfigurationErrorsException($"{target} has no constructor with the parameters ({string.Join(", ", names)}).");
            var values = constructor.GetParameters()
                .Select(p => InjectedValue(types, parameters[names.IndexOf(p.Name)], p.ParameterType))
                .ToArray();
            return new InjectionConstructor(values);
        }

        /// <summary>A literal value converted to the target type, or else a resolved (optionally named) dependency.</summary>
        private static object InjectedValue(TypeNameResolver types, XElement element, Type targetType)
        {
            var valueElement = Children(element, "value").FirstOrDefault();
            if (Attr(element, "value") != null || valueElement != null)
                return ConvertValue(types, valueElement ?? element, targetType);
            var dependency = Children(element, "dependency").FirstOrDefault();
            var dependencyType = Attr(dependency ?? element, dependency == null ? "dependencyType" : "type") is string dt ? types.Resolve(dt) : targetType;
            return new ResolvedParameter(dependencyType, Attr(dependency ?? element, dependency == null ? "dependencyName" : "name"));
        }

        private static object ConvertValue(TypeNameResolver types, XElement element, Type targetType)
        {
            var value = Attr(element, "value");
            var converter = Attr(element, "typeConverter") is string converterType
                ? (TypeConverter)Activator.CreateInstance(types.Resolve(converterType))
                : TypeDescriptor.GetConverter(targetType);
            return converter.ConvertFromInvariantString(value);
        }

        private static IEnumerable<XElement> Children(XElement element, string localName)
            => element.Elements().Where(e => e.Name.LocalName == localName);

        private static string? Attr(XElement element, string name) => element.Attribute(name)?.Value;
    }

    /// <summary>Turns the type names of the section into types.</summary>
    internal class TypeNameResolver
    {
        private static readonly Dictionary<string, Type> DefaultAliases = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            ["bool"] = typeof(bool), ["boolean"] = typeof(bool), ["byte"] = typeof(byte), ["char"] = typeof(char),
            ["decimal"] = typeof(decimal), ["double"] = typeof(double), ["float"] = typeof(float), ["single"] = typeof(float),
            ["int"] = typeof(int), ["integer"] = typeof(int), ["int32"] = typeof(int), ["long"] = typeof(long), ["int64"] = typeof(long),
            ["object"] = typeof(object), ["string"] = typeof(string), ["datetime"] = typeof(DateTime), ["guid"] = typeof(Guid),
            ["timespan"] = typeof(TimeSpan), ["uri"] = typeof(Uri),
            ["singleton"] = typeof(ContainerControlledLifetimeManager), ["transient"] = typeof(TransientLifetimeManager),
            ["perthread"] = typeof(PerThreadLifetimeManager), ["external"] = typeof(ExternallyControlledLifetimeManager),
            ["hierarchical"] = typeof(HierarchicalLifetimeManager), ["perresolve"] = typeof(PerResolveLifetimeManager),
        };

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
            if (DefaultAliases.TryGetValue(typeName, out var defaultType))
                return defaultType;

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
