// Stand-in for part of the Google.ProtocolBuffersLite 2.4.1 runtime (not served here): messages
// and builders that carry extension fields, the extension descriptor and the extension registry.
// Extensions of message type are supported, the only kind the generated files declare.
using System;
using System.Collections.Generic;
using System.IO;
using Google.ProtocolBuffers.Descriptors;

namespace Google.ProtocolBuffers
{
    public interface IGeneratedExtensionLite
    {
        int Number { get; }
        string FullName { get; }
        FieldType FieldType { get; }
        Type ContainingType { get; }
        IMessageLite MessageDefaultInstance { get; }
    }

    public class GeneratedExtensionLite<TContainingType, TExtensionType> : IGeneratedExtensionLite
        where TContainingType : IMessageLite
    {
        private readonly string fullName;
        private readonly TContainingType containingTypeDefaultInstance;
        private readonly TExtensionType defaultValue;
        private readonly IMessageLite messageDefaultInstance;
        private readonly int number;
        private readonly FieldType type;

        /// <summary>
        /// The enumTypeMap argument is dropped here, while the library keeps it to map the values
        /// of enum-typed extensions.
        /// </summary>
        public GeneratedExtensionLite(string fullName, TContainingType containingTypeDefaultInstance, TExtensionType defaultValue,
            IMessageLite messageDefaultInstance, object enumTypeMap, int number, FieldType type)
        {
            this.fullName = fullName;
            this.containingTypeDefaultInstance = containingTypeDefaultInstance;
            this.defaultValue = defaultValue;
            this.messageDefaultInstance = messageDefaultInstance;
            this.number = number;
            this.type = type;
        }

        public int Number
        {
            get { return number; }
        }

        public string FullName
        {
            get { return fullName; }
        }

        public FieldType FieldType
        {
            get { return type; }
        }

        public Type ContainingType
        {
            get { return typeof(TContainingType); }
        }

        public IMessageLite MessageDefaultInstance
        {
            get { return messageDefaultInstance; }
        }

        public TExtensionType DefaultValue
        {
            get { return defaultValue; }
        }
    }

    public sealed class ExtensionRegistry
    {
        private static readonly ExtensionRegistry empty = new ExtensionRegistry(true);
        private readonly Dictionary<KeyValuePair<Type, int>, IGeneratedExtensionLite> extensions =
            new Dictionary<KeyValuePair<Type, int>, IGeneratedExtensionLite>();
        private readonly bool readOnly;

        private ExtensionRegistry(bool readOnly)
        {
            this.readOnly = readOnly;
        }

        public static ExtensionRegistry Empty
        {
            get { return empty; }
        }

        public static ExtensionRegistry CreateInstance()
        {
            return new ExtensionRegistry(false);
        }

        public void Add(IGeneratedExtensionLite extension)
        {
            if (readOnly)
            {
                throw new InvalidOperationException("Cannot add entries to a read-only extension registry");
            }
            extensions[new KeyValuePair<Type, int>(extension.ContainingType, extension.Number)] = extension;
        }

        internal IGeneratedExtensionLite Find(Type containingType, int number)
        {
            IGeneratedExtensionLite extension;
            extensions.TryGetValue(new KeyValuePair<Type, int>(containingType, number), out extension);
            return extension;
        }
    }

    public abstract class ExtendableMessageLite<TMessage, TBuilder> : GeneratedMessageLite<TMessage, TBuilder>
        where TMessage : ExtendableMessageLite<TMessage, TBuilder>
        where TBuilder : ExtendableBuilderLite<TMessage, TBuilder>
    {
        /// <summary>
        /// Extension values by field number, kept in ascending order for writing.
        /// </summary>
        internal readonly SortedDictionary<int, KeyValuePair<IGeneratedExtensionLite, IMessageLite>> extensionValues =
            new SortedDictionary<int, KeyValuePair<IGeneratedExtensionLite, IMessageLite>>();

        public bool HasExtension<TExtension>(GeneratedExtensionLite<TMessage, TExtension> extension)
        {
            return extensionValues.ContainsKey(extension.Number);
        }

        /// <summary>
        /// An extension that is not set gives the extension's default message.
        /// </summary>
        public TExtension GetExtension<TExtension>(GeneratedExtensionLite<TMessage, TExtension> extension)
        {
            KeyValuePair<IGeneratedExtensionLite, IMessageLite> entry;
            if (extensionValues.TryGetValue(extension.Number, out entry))
            {
                return (TExtension)entry.Value;
            }
            return (TExtension)extension.MessageDefaultInstance;
        }

        protected bool ExtensionsAreInitialized
        {
            get
            {
                foreach (KeyValuePair<IGeneratedExtensionLite, IMessageLite> entry in extensionValues.Values)
                {
                    if (!entry.Value.IsInitialized)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        protected int ExtensionsSerializedSize
        {
            get
            {
                int size = 0;
                foreach (KeyValuePair<int, KeyValuePair<IGeneratedExtensionLite, IMessageLite>> entry in extensionValues)
                {
                    size += CodedOutputStream.ComputeMessageSize(entry.Key, entry.Value.Value);
                }
                return size;
            }
        }

        protected ExtensionWriter CreateExtensionWriter(ExtendableMessageLite<TMessage, TBuilder> message)
        {
            return new ExtensionWriter(message);
        }

        public override void PrintTo(TextWriter writer)
        {
            foreach (KeyValuePair<IGeneratedExtensionLite, IMessageLite> entry in extensionValues.Values)
            {
                PrintField("[" + entry.Key.FullName + "]", true, entry.Value, writer);
            }
        }

        public override bool Equals(object obj)
        {
            ExtendableMessageLite<TMessage, TBuilder> other = obj as ExtendableMessageLite<TMessage, TBuilder>;
            if (other == null || other.extensionValues.Count != extensionValues.Count)
            {
                return false;
            }
            foreach (KeyValuePair<int, KeyValuePair<IGeneratedExtensionLite, IMessageLite>> entry in extensionValues)
            {
                KeyValuePair<IGeneratedExtensionLite, IMessageLite> otherEntry;
                if (!other.extensionValues.TryGetValue(entry.Key, out otherEntry) || !entry.Value.Value.Equals(otherEntry.Value))
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            int hash = 0;
            foreach (KeyValuePair<int, KeyValuePair<IGeneratedExtensionLite, IMessageLite>> entry in extensionValues)
            {
                hash ^= entry.Key ^ entry.Value.Value.GetHashCode();
            }
            return hash;
        }

        /// <summary>
        /// Writes the extensions in field-number order, each once, as the message's WriteTo asks.
        /// </summary>
        public class ExtensionWriter
        {
            private readonly IEnumerator<KeyValuePair<int, KeyValuePair<IGeneratedExtensionLite, IMessageLite>>> iterator;
            private bool hasNext;

            internal ExtensionWriter(ExtendableMessageLite<TMessage, TBuilder> message)
            {
                iterator = message.extensionValues.GetEnumerator();
                hasNext = iterator.MoveNext();
            }

            public void WriteUntil(int end, ICodedOutputStream output)
            {
                while (hasNext && iterator.Current.Key < end)
                {
                    output.WriteMessage(iterator.Current.Key, iterator.Current.Value.Key.FullName, iterator.Current.Value.Value);
                    hasNext = iterator.MoveNext();
                }
            }
        }
    }

    public abstract class ExtendableBuilderLite<TMessage, TBuilder> : GeneratedBuilderLite<TMessage, TBuilder>
        where TMessage : ExtendableMessageLite<TMessage, TBuilder>
        where TBuilder : ExtendableBuilderLite<TMessage, TBuilder>
    {
        public bool HasExtension<TExtension>(GeneratedExtensionLite<TMessage, TExtension> extension)
        {
            return MessageBeingBuilt.HasExtension(extension);
        }

        public TExtension GetExtension<TExtension>(GeneratedExtensionLite<TMessage, TExtension> extension)
        {
            return MessageBeingBuilt.GetExtension(extension);
        }

        public TBuilder SetExtension<TExtension>(GeneratedExtensionLite<TMessage, TExtension> extension, TExtension value)
        {
            ThrowHelper.ThrowIfNull(value, "value");
            // A field number holds one message, which this call sets or replaces whole; the
            // library's extension set also holds scalar and repeated values.
            MessageBeingBuilt.extensionValues[extension.Number] =
                new KeyValuePair<IGeneratedExtensionLite, IMessageLite>(extension, (IMessageLite)value);
            return ThisBuilder;
        }

        public TBuilder ClearExtension<TExtension>(GeneratedExtensionLite<TMessage, TExtension> extension)
        {
            MessageBeingBuilt.extensionValues.Remove(extension.Number);
            return ThisBuilder;
        }

        protected void MergeExtensionFields(ExtendableMessageLite<TMessage, TBuilder> other)
        {
            TMessage message = MessageBeingBuilt;
            foreach (KeyValuePair<int, KeyValuePair<IGeneratedExtensionLite, IMessageLite>> entry in other.extensionValues)
            {
                // An extension set in both messages takes the other message's value whole in this
                // stub, whereas the library merges a message-valued extension into the one already
                // present.
                message.extensionValues[entry.Key] = entry.Value;
            }
        }

        /// <summary>
        /// A field whose number is a registered extension of this message is read into it;
        /// anything else is skipped.
        /// </summary>
        protected override bool ParseUnknownField(ICodedInputStream input, ExtensionRegistry extensionRegistry, uint tag, string fieldName)
        {
            IGeneratedExtensionLite extension = extensionRegistry.Find(typeof(TMessage), WireFormat.GetTagFieldNumber(tag));
            if (extension == null || WireFormat.GetTagWireType(tag) != WireFormat.WireTypeLengthDelimited)
            {
                return input.SkipField();
            }
            // The builder always starts from the default instance, so a second occurrence of the
            // field replaces the first one read; the library starts from the value already held
            // and merges the new bytes into it.
            IBuilderLite builder = extension.MessageDefaultInstance.WeakCreateBuilderForType();
            input.ReadMessage(builder, extensionRegistry);
            MessageBeingBuilt.extensionValues[extension.Number] =
                new KeyValuePair<IGeneratedExtensionLite, IMessageLite>(extension, builder.WeakBuildPartial());
            return true;
        }
    }
}
