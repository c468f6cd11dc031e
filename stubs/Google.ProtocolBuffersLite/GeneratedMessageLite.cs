// Stand-in for part of the Google.ProtocolBuffersLite 2.4.1 runtime (not served here): the lite
// message and builder bases that the generated message classes derive from.
using System;
using System.IO;
using System.Text;

namespace Google.ProtocolBuffers
{
    public interface IMessageLite
    {
        bool IsInitialized { get; }
        int SerializedSize { get; }
        void WriteTo(ICodedOutputStream output);
        byte[] ToByteArray();
        IBuilderLite WeakCreateBuilderForType();
    }

    public interface IBuilderLite
    {
        bool IsInitialized { get; }
        IBuilderLite WeakMergeFrom(ICodedInputStream input, ExtensionRegistry registry);
        IMessageLite WeakBuildPartial();
    }

    public abstract class GeneratedMessageLite<TMessage, TBuilder> : IMessageLite
        where TMessage : GeneratedMessageLite<TMessage, TBuilder>
        where TBuilder : GeneratedBuilderLite<TMessage, TBuilder>
    {
        protected abstract TMessage ThisMessage { get; }
        public abstract TMessage DefaultInstanceForType { get; }
        public abstract bool IsInitialized { get; }
        public abstract int SerializedSize { get; }
        public abstract void WriteTo(ICodedOutputStream output);
        public abstract TBuilder ToBuilder();
        public abstract TBuilder CreateBuilderForType();
        public abstract void PrintTo(TextWriter writer);

        public byte[] ToByteArray()
        {
            byte[] result = new byte[SerializedSize];
            CodedOutputStream output = CodedOutputStream.CreateInstance(result);
            WriteTo(output);
            // Nothing checks that exactly SerializedSize bytes were written, so a short write
            // returns an array ending in zero bytes; the library's ToByteArray calls
            // CheckNoSpaceLeft and throws in that case.
            output.Flush();
            return result;
        }

        public void WriteTo(Stream output)
        {
            CodedOutputStream codedOutput = CodedOutputStream.CreateInstance(output);
            WriteTo(codedOutput);
            codedOutput.Flush();
        }

        IBuilderLite IMessageLite.WeakCreateBuilderForType()
        {
            return CreateBuilderForType();
        }

        public override string ToString()
        {
            StringWriter writer = new StringWriter();
            PrintTo(writer);
            return writer.ToString();
        }

        protected static void PrintField(string name, bool hasValue, object value, TextWriter writer)
        {
            if (!hasValue)
            {
                return;
            }
            IMessageLite message = value as IMessageLite;
            if (message != null)
            {
                writer.WriteLine("{0} {{", name);
                writer.Write(message.ToString());
                writer.WriteLine("}");
            }
            else if (value is string)
            {
                writer.WriteLine("{0}: \"{1}\"", name, value);
            }
            else if (value is bool)
            {
                writer.WriteLine("{0}: {1}", name, (bool)value ? "true" : "false");
            }
            else
            {
                writer.WriteLine("{0}: {1}", name, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }

    public abstract class GeneratedBuilderLite<TMessage, TBuilder> : IBuilderLite
        where TMessage : GeneratedMessageLite<TMessage, TBuilder>
        where TBuilder : GeneratedBuilderLite<TMessage, TBuilder>
    {
        protected abstract TBuilder ThisBuilder { get; }
        protected abstract TMessage MessageBeingBuilt { get; }
        public abstract bool IsInitialized { get; }
        public abstract TMessage DefaultInstanceForType { get; }
        public abstract TBuilder Clear();
        public abstract TBuilder Clone();
        public abstract TMessage BuildPartial();
        public abstract TBuilder MergeFrom(TMessage other);
        public abstract TBuilder MergeFrom(ICodedInputStream input);
        public abstract TBuilder MergeFrom(ICodedInputStream input, ExtensionRegistry extensionRegistry);

        /// <summary>
        /// A message of another type is merged through its wire form.
        /// </summary>
        public virtual TBuilder MergeFrom(IMessageLite other)
        {
            return MergeFrom(other.ToByteArray());
        }

        public TBuilder MergeFrom(byte[] data)
        {
            return MergeFrom(data, ExtensionRegistry.Empty);
        }

        public TBuilder MergeFrom(byte[] data, ExtensionRegistry extensionRegistry)
        {
            return MergeFrom(CodedInputStream.CreateInstance(data), extensionRegistry);
        }

        public TBuilder MergeFrom(ByteString data)
        {
            return MergeFrom(data.ToByteArray());
        }

        public TBuilder MergeFrom(ByteString data, ExtensionRegistry extensionRegistry)
        {
            return MergeFrom(data.ToByteArray(), extensionRegistry);
        }

        public TBuilder MergeFrom(Stream input)
        {
            return MergeFrom(input, ExtensionRegistry.Empty);
        }

        public TBuilder MergeFrom(Stream input, ExtensionRegistry extensionRegistry)
        {
            return MergeFrom(CodedInputStream.CreateInstance(input), extensionRegistry);
        }

        public TBuilder MergeDelimitedFrom(Stream input)
        {
            return MergeDelimitedFrom(input, ExtensionRegistry.Empty);
        }

        /// <summary>
        /// Reads a varint length prefix, then exactly that many bytes of message.
        /// </summary>
        public TBuilder MergeDelimitedFrom(Stream input, ExtensionRegistry extensionRegistry)
        {
            int size = 0;
            for (int shift = 0; ; shift += 7)
            {
                int b = input.ReadByte();
                if (b < 0 || shift > 28)
                {
                    throw InvalidProtocolBufferException.Truncated();
                }
                size |= (b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                {
                    break;
                }
            }
            byte[] data = new byte[size];
            int read = 0;
            while (read < size)
            {
                int n = input.Read(data, read, size - read);
                if (n <= 0)
                {
                    throw InvalidProtocolBufferException.Truncated();
                }
                read += n;
            }
            return MergeFrom(data, extensionRegistry);
        }

        public TMessage Build()
        {
            if (!IsInitialized)
            {
                throw new UninitializedMessageException(MessageBeingBuilt);
            }
            return BuildPartial();
        }

        /// <summary>
        /// Like Build, but a message missing required fields is reported as bad input.
        /// </summary>
        public TMessage BuildParsed()
        {
            if (!IsInitialized)
            {
                throw new UninitializedMessageException(MessageBeingBuilt).AsInvalidProtocolBufferException();
            }
            return BuildPartial();
        }

        /// <summary>
        /// Unknown fields are skipped; lite messages do not keep them.
        /// </summary>
        protected virtual bool ParseUnknownField(ICodedInputStream input, ExtensionRegistry extensionRegistry, uint tag, string fieldName)
        {
            return input.SkipField();
        }

        IBuilderLite IBuilderLite.WeakMergeFrom(ICodedInputStream input, ExtensionRegistry registry)
        {
            return MergeFrom(input, registry);
        }

        IMessageLite IBuilderLite.WeakBuildPartial()
        {
            return BuildPartial();
        }
    }
}
