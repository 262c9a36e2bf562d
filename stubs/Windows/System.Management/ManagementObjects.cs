/*
 * Stands in for the WMI classes of System.Management that the Garranix libraries call:
 * ManagementClass(..).GetInstances(), the instances' indexer, Properties and ClassPath. Instances
 * come from WmiProvider, which answers from this machine and from the feature state file that the
 * dism/pkgmgr/Sysocmgr stand-ins change. As in WMI, reading a property the class does not have
 * throws ManagementException("Not found").
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.0.0")]

namespace System.Management
{
    public class ManagementException : SystemException
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class ObjectGetOptions
    {
    }

    public class ManagementPath
    {
        public ManagementPath(string path)
        {
            var colon = path.LastIndexOf(':');
            NamespacePath = colon < 0 ? WmiProvider.DefaultNamespace : path.Substring(0, colon).TrimStart('\\');
            ClassName = path.Substring(colon + 1);
            Path = "\\\\" + Environment.MachineName + "\\" + NamespacePath + ":" + ClassName;
        }

        public string Path { get; private set; }
        public string NamespacePath { get; private set; }
        public string ClassName { get; private set; }

        public override string ToString()
        {
            return Path;
        }
    }

    public class PropertyData
    {
        internal PropertyData(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public object Value { get; private set; }
    }

    public class PropertyDataCollection : IEnumerable
    {
        private readonly IDictionary<string, object> _values;

        internal PropertyDataCollection(IDictionary<string, object> values)
        {
            _values = values;
        }

        public int Count
        {
            get { return _values.Count; }
        }

        public virtual PropertyData this[string propertyName]
        {
            get
            {
                object value;
                if (!_values.TryGetValue(propertyName, out value))
                    throw new ManagementException("Not found");
                return new PropertyData(propertyName, value);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _values.Select(p => new PropertyData(p.Key, p.Value)).GetEnumerator();
        }
    }

    public class ManagementBaseObject : IDisposable
    {
        private PropertyDataCollection _properties;

        internal ManagementBaseObject(ManagementPath classPath, IDictionary<string, object> values)
        {
            ClassPath = classPath;
            _properties = new PropertyDataCollection(values ?? new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase));
        }

        public virtual ManagementPath ClassPath { get; private set; }

        public virtual PropertyDataCollection Properties
        {
            get { return _properties; }
        }

        public object this[string propertyName]
        {
            get { return Properties[propertyName].Value; }
        }

        /// <summary>
        /// Does nothing in this stub; the real ManagementBaseObject.Dispose releases the underlying
        /// WMI object.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(ManagementPath classPath, IDictionary<string, object> values) : base(classPath, values)
        {
        }
    }

    public class ManagementClass : ManagementObject
    {
        /// <summary>
        /// A class built here holds no properties, so reading any property of it throws Not found,
        /// whereas a real ManagementClass carries the class's property definitions.
        /// </summary>
        public ManagementClass(string path) : base(new ManagementPath(path), null)
        {
        }

        /// <summary>
        /// The options argument is ignored in this stub; the real constructor uses it when it
        /// fetches the class.
        /// </summary>
        public ManagementClass(string scope, string path, ObjectGetOptions options)
            : base(new ManagementPath(scope.TrimEnd(':') + ":" + path), null)
        {
        }

        /// <summary>
        /// Each call asks WmiProvider afresh instead of a WMI service, so the rows reflect the
        /// machine and the feature state file as they are at that moment.
        /// </summary>
        public ManagementObjectCollection GetInstances()
        {
            var instances = WmiProvider.GetInstances(ClassPath.NamespacePath, ClassPath.ClassName);
            return new ManagementObjectCollection(instances.Select(v => new ManagementObject(ClassPath, v)).ToList());
        }
    }

    public class ManagementObjectCollection : ICollection, IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> _objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            _objects = objects;
        }

        public int Count
        {
            get { return _objects.Count; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)_objects).CopyTo(array, index);
        }

        public void Dispose()
        {
        }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(_objects);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            private readonly List<ManagementObject> _objects;
            private int _index = -1;

            internal ManagementObjectEnumerator(List<ManagementObject> objects)
            {
                _objects = objects;
            }

            public ManagementBaseObject Current
            {
                get { return _objects[_index]; }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                return ++_index < _objects.Count;
            }

            public void Reset()
            {
                _index = -1;
            }

            public void Dispose()
            {
            }
        }
    }
}
