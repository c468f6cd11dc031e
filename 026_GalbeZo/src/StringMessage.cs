#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
/// <summary>
/// Generated message with one required text, Data, and one optional text, Default; it takes no
/// extensions.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCode]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
public sealed class StringMessage : pb::GeneratedMessageLite<StringMessage, StringMessage.Builder> {
  /// <summary>
  /// Shared empty instance that builders start from and that MergeFrom ignores by reference.
  /// </summary>
  private static readonly StringMessage defaultInstance = new StringMessage().MakeReadOnly();

  public static StringMessage DefaultInstance {
    get { return defaultInstance; }
  }
  public override StringMessage DefaultInstanceForType {
    get { return DefaultInstance; }
  }

  protected override StringMessage ThisMessage {
    get { return this; }
  }

  #region Static variables
  /// <summary>
  /// Names are kept in ordinal order for the binary search in MergeFrom, matched by index to the
  /// tags below.
  /// </summary>
  private static readonly string[] _stringMessageFieldNames = new string[] { "data", "default" };
  /// <summary>
  /// Tags are field number shifted left three bits with length-delimited wire type 2:
  /// data 1&lt;&lt;3|2 = 10, default 2&lt;&lt;3|2 = 18.
  /// </summary>
  private static readonly uint[] _stringMessageFieldTags = new uint[] { 10, 18 };
  #endregion

  #region Constructors
  private StringMessage() { }
  #endregion

  public const int DataFieldNumber = 1;
  private bool hasData;
  private string data_ = "";
  public bool HasData {
    get { return hasData; }
  }
  public string Data {
    get { return data_; }
  }

  public const int DefaultFieldNumber = 2;
  private bool hasDefault;
  private string default_ = "";
  public bool HasDefault {
    get { return hasDefault; }
  }
  public string Default {
    get { return default_; }
  }

  /// <summary>
  /// Only Data is required; a message without Default still counts as initialized.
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
    string[] field_names = _stringMessageFieldNames;
    if (hasData) {
      output.WriteString(1, field_names[0], Data);
    }
    if (hasDefault) {
      output.WriteString(2, field_names[1], Default);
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
        size += pb::CodedOutputStream.ComputeStringSize(1, Data);
      }
      if (hasDefault) {
        size += pb::CodedOutputStream.ComputeStringSize(2, Default);
      }
      memoizedSerializedSize = size;
      return size;
    }
  }
  
  public override int GetHashCode() {
    int hash = GetType().GetHashCode();
    if (hasData) hash ^= data_.GetHashCode();
    if (hasDefault) hash ^= default_.GetHashCode();
    return hash;
  }

  public override bool Equals(object obj) {
    StringMessage other = obj as StringMessage;
    if (other == null) return false;
    // A field counts only when it is set on both sides; set-to-default and unset are not equal.
    if (hasData != other.hasData || (hasData && !data_.Equals(other.data_))) return false;
    if (hasDefault != other.hasDefault || (hasDefault && !default_.Equals(other.default_))) return false;
    return true;
  }
  
  public override void PrintTo(global::System.IO.TextWriter writer) {
    PrintField("data", hasData, data_, writer);
    PrintField("default", hasDefault, default_, writer);
  }
  #region MessageLite methods

  public static StringMessage ParseFrom(pb::ByteString data) {
    return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
  }
  public static StringMessage ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
  }
  /// <summary>
  /// Throws when Data is absent, because BuildParsed checks IsInitialized.
  /// </summary>
  public static StringMessage ParseFrom(byte[] data) {
    return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
  }
  public static StringMessage ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
  }
  public static StringMessage ParseFrom(global::System.IO.Stream input) {
    return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
  }
  public static StringMessage ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
  }
  public static StringMessage ParseDelimitedFrom(global::System.IO.Stream input) {
    return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
  }
  public static StringMessage ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
  }
  public static StringMessage ParseFrom(pb::ICodedInputStream input) {
    return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
  }
  public static StringMessage ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
  }
  /// <summary>
  /// Returns this unchanged; immutability rests on the builder's resultIsReadOnly flag.
  /// </summary>
  private StringMessage MakeReadOnly() {
    return this;
  }
  
  public static Builder CreateBuilder() { return new Builder(); }
  public override Builder ToBuilder() { return CreateBuilder(this); }
  public override Builder CreateBuilderForType() { return new Builder(); }
  public static Builder CreateBuilder(StringMessage prototype) {
    return new Builder(prototype);
  }
  #endregion
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public sealed class Builder : pb::GeneratedBuilderLite<StringMessage, Builder> {
    /// <summary>
    /// Marks result as possibly shared; setters call PrepareBuilder to copy it before writing.
    /// </summary>
    private bool resultIsReadOnly;
    private StringMessage result;

    protected override Builder ThisBuilder {
      get { return this; }
    }
    #region Constructors
    public Builder() {
      result = DefaultInstance;
      resultIsReadOnly = true;
    }
    internal Builder(StringMessage cloneFrom) {
      result = cloneFrom;
      resultIsReadOnly = true;
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Copy-on-write step: a shared result is replaced by a new instance holding the same values.
    /// </summary>
    private StringMessage PrepareBuilder() {
      if (resultIsReadOnly) {
        StringMessage original = result;
        result = new StringMessage();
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
    
    protected override StringMessage MessageBeingBuilt {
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

    public override StringMessage DefaultInstanceForType {
      get { return global::StringMessage.DefaultInstance; }
    }
    
    /// <summary>
    /// Marks the result shared, so further changes to this builder do not reach the returned
    /// message.
    /// </summary>
    public override StringMessage BuildPartial() {
      if (resultIsReadOnly) {
        return result;
      }
      resultIsReadOnly = true;
      return result.MakeReadOnly();
    }

    public override Builder MergeFrom(pb::IMessageLite other) {
      if (other is StringMessage) {
        return MergeFrom((StringMessage) other);
      } else {
        base.MergeFrom(other);
        return this;
      }
    }

    public override Builder MergeFrom(StringMessage other) {
      // Merging the default is skipped to avoid a needless copy.
      if (other == global::StringMessage.DefaultInstance) return this;
      PrepareBuilder();
      if (other.HasData) {
        Data = other.Data;
      }
      if (other.HasDefault) {
        Default = other.Default;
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
        int field_ordinal = global::System.Array.BinarySearch(_stringMessageFieldNames, field_name, global::System.StringComparer.Ordinal);
        if(field_ordinal >= 0)
          tag = _stringMessageFieldTags[field_ordinal];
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
          case 10: {
            // Data is marked present only if the reader produced a value.
            result.hasData = input.ReadString(ref result.data_);
            break;
          }
          case 18: {
            result.hasDefault = input.ReadString(ref result.default_);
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
    public string Data {
      get { return result.Data; }
      set { SetData(value); }
    }
    public Builder SetData(string value) {
      pb::ThrowHelper.ThrowIfNull(value, "value");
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
      result.data_ = "";
      return this;
    }

    public bool HasDefault {
      get { return result.hasDefault; }
    }
    public string Default {
      get { return result.Default; }
      set { SetDefault(value); }
    }
    public Builder SetDefault(string value) {
      pb::ThrowHelper.ThrowIfNull(value, "value");
      PrepareBuilder();
      result.hasDefault = true;
      result.default_ = value;
      return this;
    }
    public Builder ClearDefault() {
      PrepareBuilder();
      result.hasDefault = false;
      result.default_ = "";
      return this;
    }
    #endregion
  }
  static StringMessage() {
    // Touching the descriptor makes the class holding it initialize first; the comparison itself
    // has no effect.
    object.ReferenceEquals(global::Proto.StringMessage.Descriptor, null);
  }
}

#endregion


#pragma warning restore 1591, 0612
