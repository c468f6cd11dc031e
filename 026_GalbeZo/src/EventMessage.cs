#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
/// <summary>
/// Generated message with one required flag, Data, telling that the event fired; it has no
/// default and takes no extensions.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCode]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
public sealed class EventMessage : pb::GeneratedMessageLite<EventMessage, EventMessage.Builder> {
  /// <summary>
  /// Shared empty instance that builders start from and that MergeFrom ignores by reference.
  /// </summary>
  private static readonly EventMessage defaultInstance = new EventMessage().MakeReadOnly();

  public static EventMessage DefaultInstance {
    get { return defaultInstance; }
  }
  public override EventMessage DefaultInstanceForType {
    get { return DefaultInstance; }
  }

  protected override EventMessage ThisMessage {
    get { return this; }
  }

  #region Static variables
  /// <summary>
  /// Names are kept in ordinal order for the binary search in MergeFrom, matched by index to the
  /// tags below.
  /// </summary>
  private static readonly string[] _eventMessageFieldNames = new string[] { "data" };
  /// <summary>
  /// Tags are field number shifted left three bits with varint wire type 0: data 1&lt;&lt;3 = 8.
  /// </summary>
  private static readonly uint[] _eventMessageFieldTags = new uint[] { 8 };
  #endregion

  #region Constructors
  private EventMessage() { }
  #endregion

  public const int DataFieldNumber = 1;
  private bool hasData;
  private bool data_;
  public bool HasData {
    get { return hasData; }
  }
  public bool Data {
    get { return data_; }
  }

  /// <summary>
  /// Data is required; a message without it is not initialized.
  /// </summary>
  public override bool IsInitialized {
    get {
      if (!hasData) return false;
      return true;
    }
  }
  
  public override void WriteTo(pb::ICodedOutputStream output) {
    // Computing the size first fills the memoized value before writing starts.
    int size = SerializedSize;
    string[] field_names = _eventMessageFieldNames;
    if (hasData) {
      output.WriteBool(1, field_names[0], Data);
    }
  }
  
  /// <summary>
  /// Negative one means not yet computed; once stored, the size is never recalculated.
  /// </summary>
  private int memoizedSerializedSize = -1;
  public override int SerializedSize {
    get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (hasData) {
        size += pb::CodedOutputStream.ComputeBoolSize(1, Data);
      }
      memoizedSerializedSize = size;
      return size;
    }
  }
  
  public override int GetHashCode() {
    int hash = GetType().GetHashCode();
    if (hasData) hash ^= data_.GetHashCode();
    return hash;
  }

  public override bool Equals(object obj) {
    EventMessage other = obj as EventMessage;
    if (other == null) return false;
    // A field counts only when it is set on both sides; set-to-false and unset are not equal.
    if (hasData != other.hasData || (hasData && !data_.Equals(other.data_))) return false;
    return true;
  }
  
  public override void PrintTo(global::System.IO.TextWriter writer) {
    PrintField("data", hasData, data_, writer);
  }
  #region MessageLite methods

  public static EventMessage ParseFrom(pb::ByteString data) {
    return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
  }
  public static EventMessage ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
  }
  /// <summary>
  /// Throws when Data is absent, because BuildParsed checks IsInitialized.
  /// </summary>
  public static EventMessage ParseFrom(byte[] data) {
    return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
  }
  public static EventMessage ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
  }
  public static EventMessage ParseFrom(global::System.IO.Stream input) {
    return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
  }
  public static EventMessage ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
  }
  public static EventMessage ParseDelimitedFrom(global::System.IO.Stream input) {
    return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
  }
  public static EventMessage ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
  }
  public static EventMessage ParseFrom(pb::ICodedInputStream input) {
    return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
  }
  public static EventMessage ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
  }
  /// <summary>
  /// Returns this unchanged; immutability rests on the builder's resultIsReadOnly flag.
  /// </summary>
  private EventMessage MakeReadOnly() {
    return this;
  }
  
  public static Builder CreateBuilder() { return new Builder(); }
  public override Builder ToBuilder() { return CreateBuilder(this); }
  public override Builder CreateBuilderForType() { return new Builder(); }
  public static Builder CreateBuilder(EventMessage prototype) {
    return new Builder(prototype);
  }
  #endregion
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public sealed class Builder : pb::GeneratedBuilderLite<EventMessage, Builder> {
    /// <summary>
    /// Marks result as possibly shared; setters call PrepareBuilder to copy it before writing.
    /// </summary>
    private bool resultIsReadOnly;
    private EventMessage result;

    protected override Builder ThisBuilder {
      get { return this; }
    }
    #region Constructors
    public Builder() {
      result = DefaultInstance;
      resultIsReadOnly = true;
    }
    internal Builder(EventMessage cloneFrom) {
      result = cloneFrom;
      resultIsReadOnly = true;
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Copy-on-write step: a shared result is replaced by a new instance holding the same values.
    /// </summary>
    private EventMessage PrepareBuilder() {
      if (resultIsReadOnly) {
        EventMessage original = result;
        result = new EventMessage();
        // Cleared before merging so MergeFrom's own PrepareBuilder call does not copy again.
        resultIsReadOnly = false;
        MergeFrom(original);
      }
      return result;
    }
    #endregion
    public override bool IsInitialized {
      get { return result.IsInitialized; }
    }
    
    protected override EventMessage MessageBeingBuilt {
      get { return PrepareBuilder(); }
    }
    
    public override Builder Clear() {
      result = DefaultInstance;
      resultIsReadOnly = true;
      return this;
    }
    
    /// <summary>
    /// A shared result is handed on directly; a private one is copied so the two builders stay
    /// independent.
    /// </summary>
    public override Builder Clone() {
      if (resultIsReadOnly) {
        return new Builder(result);
      } else {
        return new Builder().MergeFrom(result);
      }
    }

    public override EventMessage DefaultInstanceForType {
      get { return global::EventMessage.DefaultInstance; }
    }
    
    /// <summary>
    /// Marks the result shared, so further changes to this builder do not reach the returned
    /// message.
    /// </summary>
    public override EventMessage BuildPartial() {
      if (resultIsReadOnly) {
        return result;
      }
      resultIsReadOnly = true;
      return result.MakeReadOnly();
    }

    public override Builder MergeFrom(pb::IMessageLite other) {
      if (other is EventMessage) {
        return MergeFrom((EventMessage) other);
      } else {
        base.MergeFrom(other);
        return this;
      }
    }

    public override Builder MergeFrom(EventMessage other) {
      // Merging the default is skipped to avoid a needless copy.
      if (other == global::EventMessage.DefaultInstance) return this;
      PrepareBuilder();
      if (other.HasData) {
        Data = other.Data;
      }
      return this;
    }

    public override Builder MergeFrom(pb::ICodedInputStream input) {
      return MergeFrom(input, pb::ExtensionRegistry.Empty);
    }

    public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      PrepareBuilder();
      uint tag;
      string field_name;
      while (input.ReadTag(out tag, out field_name)) {
      // A zero tag with a name comes from a reader that reports field names; the name is mapped to
      // its binary tag.
      if(tag == 0 && field_name != null) {
        int field_ordinal = global::System.Array.BinarySearch(_eventMessageFieldNames, field_name, global::System.StringComparer.Ordinal);
        if(field_ordinal >= 0)
          tag = _eventMessageFieldTags[field_ordinal];
        else {
          ParseUnknownField(input, extensionRegistry, tag, field_name);
          continue;
        }
      }
      switch (tag) {
          case 0: {
            // A literal zero tag is not valid in the wire format and aborts parsing.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is read as a nested group.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              return this;
            }
            ParseUnknownField(input, extensionRegistry, tag, field_name);
            break;
          }
          case 8: {
            // Data is marked present only if the reader produced a value.
            result.hasData = input.ReadBool(ref result.data_);
            break;
          }
        }
      }
      
      return this;
    }
    #region Properties

    public bool HasData {
      get { return result.hasData; }
    }
    public bool Data {
      get { return result.Data; }
      set { SetData(value); }
    }
    public Builder SetData(bool value) {
      PrepareBuilder();
      result.hasData = true;
      result.data_ = value;
      return this;
    }
    public Builder ClearData() {
      PrepareBuilder();
      result.hasData = false;
      // Resets the value as well as the flag so an unset field compares and hashes the same as a
      // new message.
      result.data_ = false;
      return this;
    }
    #endregion
  }
  static EventMessage() {
    // Touching the descriptor makes the class holding it initialize first; the comparison itself
    // has no effect.
    object.ReferenceEquals(global::Proto.EventMessage.Descriptor, null);
  }
}

#endregion


#pragma warning restore 1591, 0612
