using System;
using System.Collections.Generic;
using Visualizer.Tools;
using System.Threading;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Obsolet class used for testings threaded Visualizer ObjectPool infrastructure
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ObjectPool<T> : IDisposable
    {
        private Type _type;
        private readonly Func<T> _creator;
        private readonly Queue<T> _store;
        // ReSharper disable once NotAccessedField.Local
        private readonly int _allocatedCount = 200; // we can saturate 16 cores easily in GC thread runs
        private readonly AutoResetEvent _created = new AutoResetEvent(false);

        public ObjectPool(Type type, Func<T> creator)
        {
            _type = type;
            _creator = creator;
            _store = new Queue<T>(_allocatedCount);
        }

        /// <summary>
        /// Never returns; it keeps the store topped up to 200 items and polls every 10 ms once it
        /// is full.
        /// </summary>
        public void Allocate()
        {
            while (true)
            {
                bool itemCreated = false;
                lock (this)
                {
                    // Lock on this instance; other code locking the same pool would contend with
                    // it.
                    if (_store.Count < _allocatedCount)
                    {
                        _store.Enqueue(_creator());

                        itemCreated = true;
                        _created.Set();
                    }
                }
                if (!itemCreated)
                {
                    Thread.Sleep(10);
                }
            }
            // ReSharper disable once FunctionNeverReturns
        }

        public void Dispose()
        {
        }

        public T GetObject()
        {
            // Builds a new object each time instead of taking one from the store.
            return _creator();
        }
    }
}
