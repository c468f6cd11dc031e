// Stand-in for part of the Google.ProtocolBuffersLite 2.4.1 runtime (not served here): the list
// behind a repeated field, which can be frozen once its message is built.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Google.ProtocolBuffers.Collections
{
    public sealed class PopsicleList<T> : IList<T>
    {
        private readonly List<T> items = new List<T>();
        private bool readOnly;

        public void MakeReadOnly()
        {
            readOnly = true;
        }

        public void Add(IEnumerable<T> collection)
        {
            ValidateModification();
            items.AddRange(collection);
        }

        public T this[int index]
        {
            get { return items[index]; }
            set
            {
                ValidateModification();
                items[index] = value;
            }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public bool IsReadOnly
        {
            get { return readOnly; }
        }

        public void Add(T item)
        {
            ValidateModification();
            items.Add(item);
        }

        public void Clear()
        {
            ValidateModification();
            items.Clear();
        }

        public bool Contains(T item)
        {
            return items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int IndexOf(T item)
        {
            return items.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            ValidateModification();
            items.Insert(index, item);
        }

        public bool Remove(T item)
        {
            ValidateModification();
            return items.Remove(item);
        }

        public void RemoveAt(int index)
        {
            ValidateModification();
            items.RemoveAt(index);
        }

        private void ValidateModification()
        {
            if (readOnly)
            {
                throw new NotSupportedException("List is read-only");
            }
        }
    }
}
