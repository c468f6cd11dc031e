/*
 * Defines a protocol buffers lite message with one repeated field of ValueData items, together
 * with its Builder. A builder starts from the shared read-only default and copies into a private
 * instance on the first change through PrepareBuilder. BuildPartial freezes that instance and
 * hands it out, so built messages are immutable and may be shared. Parsing runs through the
 * builder's stream MergeFrom, which maps tags or field names to the field.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
/// <summary>
/// Generated message holding the items of a list value as repeated ValueData; it takes no
/// extensions.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCode]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
public sealed class ListMessage : pb::GeneratedMessageLite<ListMessage, ListMessage.Builder> {
  /// <summary>
  /// The default holds an empty, frozen list; builders start from it, and MergeFrom skips it by
  /// reference.
  /// </summary>
  private static readonly ListMessage defaultInstance = new ListMessage().MakeReadOnly();

  public static ListMessage DefaultInstance {
    get { return defaultInstance; }
  }
  public override ListMessage DefaultInstanceForType {
    get { return DefaultInstance; }
  }

  protected override ListMessage ThisMessage {
    get { return this; }
  }

  #region Static variables
  /// <summary>
  /// Must stay sorted ordinally, since MergeFrom looks names up with Array.BinarySearch and takes
  /// the tag at the same index.
  /// </summary>
  private static readonly string[] _listMessageFieldNames = new string[] { "data" };
  /// <summary>
  /// Each item is written as its own field 1 with length-delimited wire type 2: 1&lt;&lt;3|2 = 10.
  /// </summary>
  private static readonly uint[] _listMessageFieldTags = new uint[] { 10 };
  #endregion

  #region Constructors
  private ListMessage() { }
  #endregion

  public const int DataFieldNumber = 1;
  /// <summary>
  /// A PopsicleList stays writable until MakeReadOnly, which lets a builder fill the same list that
  /// the finished message later exposes frozen.
  /// </summary>
  private pbc::PopsicleList<global::ValueData> data_ = new pbc::PopsicleList<global::ValueData>();
  public scg::IList<global::ValueData> DataList {
    get { return data_; }
  }
  public int DataCount {
    get { return data_.Count; }
  }
  public global::ValueData GetData(int index) {
    return data_[index];
  }

  /// <summary>
  /// Every item must carry its name.
  /// </summary>
  public override bool IsInitialized {
    get {
      foreach (global::ValueData element in DataList) {
        if (!element.IsInitialized) return false;
      }
      return true;
    }
  }
  
  public override void WriteTo(pb::ICodedOutputStream output) {
    int size = SerializedSize;
    string[] field_names = _listMessageFieldNames;
    // An empty list writes nothing, so a message with no items serializes to zero bytes.
    if (data_.Count > 0) {
      output.WriteMessageArray(1, field_names[0], data_);
    }
  }
  
  /// <summary>
  /// A value of -1 marks the size as not yet computed; once computed, it is returned without
  /// walking the items again.
  /// </summary>
  private int memoizedSerializedSize = -1;
  public override int SerializedSize {
    get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      foreach (global::ValueData element in DataList) {
        // Each item adds its tag, its length prefix and its own bytes; for example, one item of 5
        // bytes costs 1 + 1 + 5 = 7.
        size += pb::CodedOutputStream.ComputeMessageSize(1, element);
      }
      memoizedSerializedSize = size;
      return size;
    }
  }
  
  public override int GetHashCode() {
    // XOR ignores order, so lists holding the same items in any order hash alike; Equals below
    // still compares the items position by position.
    int hash = GetType().GetHashCode();
    foreach(global::ValueData i in data_)
      hash ^= i.GetHashCode();
    return hash;
  }

  public override bool Equals(object obj) {
    ListMessage other = obj as ListMessage;
    if (other == null) return false;
    // Two messages are equal when they have the same count and each pair is equal in order; a
    // ListMessage never equals an object of another type.
    if(data_.Count != other.data_.Count) return false;
    for(int ix=0; ix < data_.Count; ix++)
      if(!data_[ix].Equals(other.data_[ix])) return false;
    return true;
  }
  
  public override void PrintTo(global::System.IO.TextWriter writer) {
    foreach (global::ValueData element in data_) {
      PrintField("data", true, element, writer);
    }
  }
  #region MessageLite methods

  public static ListMessage ParseFrom(pb::ByteString data) {
    // Every overload parses into a fresh builder and finishes with BuildParsed.
    return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
  }
  public static ListMessage ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
  }
  public static ListMessage ParseFrom(byte[] data) {
    return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
  }
  public static ListMessage ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
  }
  public static ListMessage ParseFrom(global::System.IO.Stream input) {
    return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
  }
  public static ListMessage ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
  }
  /// <summary>
  /// The delimited forms first read a varint length and then parse only that many bytes, so several
  /// messages can follow each other in one stream.
  /// </summary>
  public static ListMessage ParseDelimitedFrom(global::System.IO.Stream input) {
    return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
  }
  public static ListMessage ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
  }
  public static ListMessage ParseFrom(pb::ICodedInputStream input) {
    return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
  }
  public static ListMessage ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
  }
  /// <summary>
  /// Freezes the item list, so a built message cannot change.
  /// </summary>
  private ListMessage MakeReadOnly() {
    data_.MakeReadOnly();
    return this;
  }
  
  public static Builder CreateBuilder() { return new Builder(); }
  public override Builder ToBuilder() { return CreateBuilder(this); }
  public override Builder CreateBuilderForType() { return new Builder(); }
  public static Builder CreateBuilder(ListMessage prototype) {
    return new Builder(prototype);
  }
  #endregion
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public sealed class Builder : pb::GeneratedBuilderLite<ListMessage, Builder> {
    private bool resultIsReadOnly;
    private ListMessage result;

    protected override Builder ThisBuilder {
      get { return this; }
    }
    #region Constructors
    public Builder() {
      // Starting from the read-only default allocates nothing until the first change.
      result = DefaultInstance;
      resultIsReadOnly = true;
    }
    internal Builder(ListMessage cloneFrom) {
      result = cloneFrom;
      resultIsReadOnly = true;
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Copy-on-write: a shared or built result is replaced by a new writable message holding its
    /// items, so the original never changes.
    /// </summary>
    private ListMessage PrepareBuilder() {
      if (resultIsReadOnly) {
        ListMessage original = result;
        result = new ListMessage();
        resultIsReadOnly = false;
        // This MergeFrom calls PrepareBuilder again, which returns at once because
        // resultIsReadOnly is already false.
        MergeFrom(original);
      }
      return result;
    }
    #endregion
    public override bool IsInitialized {
      get { return result.IsInitialized; }
    }
    
    protected override ListMessage MessageBeingBuilt {
      get { return PrepareBuilder(); }
    }
    
    public override Builder Clear() {
      result = DefaultInstance;
      resultIsReadOnly = true;
      return this;
    }
    
    public override Builder Clone() {
      if (resultIsReadOnly) {
        return new Builder(result);
      } else {
        // A writable result is copied item by item, so the clone and this builder do not share a
        // list that either may still change.
        return new Builder().MergeFrom(result);
      }
    }

    public override ListMessage DefaultInstanceForType {
      get { return global::ListMessage.DefaultInstance; }
    }
    
    public override ListMessage BuildPartial() {
      if (resultIsReadOnly) {
        return result;
      }
      // The builder marks its result read-only again, so a later change copies first instead of
      // altering the message just returned.
      resultIsReadOnly = true;
      return result.MakeReadOnly();
    }

    public override Builder MergeFrom(pb::IMessageLite other) {
      if (other is ListMessage) {
        return MergeFrom((ListMessage) other);
      } else {
        base.MergeFrom(other);
        return this;
      }
    }

    public override Builder MergeFrom(ListMessage other) {
      // This is a reference test only; another empty message also adds nothing, through the count
      // check below.
      if (other == global::ListMessage.DefaultInstance) return this;
      PrepareBuilder();
      if (other.data_.Count != 0) {
        // Items are appended, not replaced, so merging a list of 2 into a list of 3 gives 5 items.
        result.data_.Add(other.data_);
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
      // Inputs that give a field name come with tag 0; the name is turned into the field's tag,
      // and an unknown name is skipped as an unknown field.
      if(tag == 0 && field_name != null) {
        int field_ordinal = global::System.Array.BinarySearch(_listMessageFieldNames, field_name, global::System.StringComparer.Ordinal);
        if(field_ordinal >= 0)
          tag = _listMessageFieldTags[field_ordinal];
        else {
          ParseUnknownField(input, extensionRegistry, tag, field_name);
          continue;
        }
      }
      switch (tag) {
          case 0: {
            // A real tag of 0 is never valid on the wire.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is being read as a group; any other
            // unknown tag is skipped.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              return this;
            }
            ParseUnknownField(input, extensionRegistry, tag, field_name);
            break;
          }
          case 10: {
            // ReadMessageArray appends to the list, so items already in the builder stay.
            input.ReadMessageArray(tag, field_name, result.data_, global::ValueData.DefaultInstance, extensionRegistry);
            break;
          }
        }
      }
      
      return this;
    }
    #region Properties

    public scg::IList<global::ValueData> DataList {
      // Getting the list prepares the builder, so changes made through it change the message being
      // built; DataCount and GetData below only read the result.
      get { return PrepareBuilder().data_; }
    }
    public int DataCount {
      get { return result.DataCount; }
    }
    public global::ValueData GetData(int index) {
      return result.GetData(index);
    }
    public Builder AddData(global::ValueData value) {
      // A null item is refused before the builder is touched.
      pb::ThrowHelper.ThrowIfNull(value, "value");
      PrepareBuilder();
      result.data_.Add(value);
      return this;
    }
    public Builder ClearData() {
      PrepareBuilder();
      result.data_.Clear();
      return this;
    }
    #endregion
  }
  static ListMessage() {
    // Touching the descriptor forces that class's static setup to run before ListMessage is used.
    object.ReferenceEquals(global::Proto.ListMessage.Descriptor, null);
  }
}

#endregion


#pragma warning restore 1591, 0612
