/*
 * String-keyed concurrent map holding a list parameter's named scalar entries.
 */
using System;
using System.Collections.Concurrent;

namespace GalbeZo
{
    public class ListType : ConcurrentDictionary<String, object>
    {
        public ListType()
        {
        }
    }
}
