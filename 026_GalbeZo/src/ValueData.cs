/*
 * Defines the protocol-buffer-lite message ValueData and its Builder: a name plus optional string,
 * int32, bool and double values, each with its own presence flag. Only the nested Builder writes
 * the message's private fields. It works copy-on-write, so messages it has handed out and shared
 * instances are never changed. Parsing runs from ParseFrom to a new Builder, then to
 * Builder.MergeFrom(ICodedInputStream), which reads tags until the input ends, and finally to
 * BuildParsed. Output uses WriteTo and the cached SerializedSize, and the static constructor makes
 * Proto.ListMessage initialize before ValueData is first used.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
/// <summary>
/// Generated message for one named item of a list value; Name is required and at most one of the
/// typed data fields is set. It takes no extensions.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCode]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
public sealed class ValueData : pb::GeneratedMessageLite<ValueData, ValueData.Builder> {
  /// <summary>
  /// Shared empty instance with every presence flag false. Builders start from it, and
  /// MergeFrom(ValueData) skips it by reference. MakeReadOnly only returns this, so the Builder's
  /// resultIsReadOnly flag is what keeps this instance from being written.
  /// </summary>
  private static readonly ValueData defaultInstance = new ValueData().MakeReadOnly();

  public static ValueData DefaultInstance {
    get { return defaultInstance; }
  }
  public override ValueData DefaultInstanceForType {
    get { return DefaultInstance; }
  }

  protected override ValueData ThisMessage {
    get { return this; }
  }

  #region Static variables
  /// <summary>
  /// Names in ordinal order for the binary search in MergeFrom, matched by index to the tags below.
  /// </summary>
  private static readonly string[] _valueDataFieldNames = new string[] { "bool_data", "double_data", "int32_data", "name", "string_data" };
  /// <summary>
  /// name 1&lt;&lt;3|2 = 10, string_data 2&lt;&lt;3|2 = 18, int32_data 3&lt;&lt;3|0 = 24,
  /// bool_data 4&lt;&lt;3|0 = 32, double_data 5&lt;&lt;3|1 = 41.
  /// </summary>
  private static readonly uint[] _valueDataFieldTags = new uint[] { 32, 41, 24, 10, 18 };
  #endregion

  #region Constructors
  /// <summary>
  /// Private, so instances come only from defaultInstance or from the Builder, which as a nested
  /// class can write the private fields.
  /// </summary>
  private ValueData() { }
  #endregion

  public const int NameFieldNumber = 1;
  /// <summary>
  /// Presence is kept apart from the value: an unset Name still reads as "", so callers must use
  /// HasName to tell unset from empty. The other four fields follow the same pattern.
  /// </summary>
  private bool hasName;
  private string name_ = "";
  public bool HasName {
    get { return hasName; }
  }
  public string Name {
    get { return name_; }
  }

  public const int StringDataFieldNumber = 2;
  private bool hasStringData;
  private string stringData_ = "";
  public bool HasStringData {
    get { return hasStringData; }
  }
  public string StringData {
    get { return stringData_; }
  }

  public const int Int32DataFieldNumber = 3;
  private bool hasInt32Data;
  private int int32Data_;
  public bool HasInt32Data {
    get { return hasInt32Data; }
  }
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Matches what the proto is defining")]
  public int Int32Data {
    get { return int32Data_; }
  }

  public const int BoolDataFieldNumber = 4;
  private bool hasBoolData;
  private bool boolData_;
  public bool HasBoolData {
    get { return hasBoolData; }
  }
  public bool BoolData {
    get { return boolData_; }
  }

  public const int DoubleDataFieldNumber = 5;
  private bool hasDoubleData;
  private double doubleData_;
  public bool HasDoubleData {
    get { return hasDoubleData; }
  }
  public double DoubleData {
    get { return doubleData_; }
  }

  /// <summary>
  /// Only Name is required, so a message carrying only data fields reports false here.
  /// Builder.IsInitialized forwards to this property.
  /// </summary>
  public override bool IsInitialized {
    get {
      if (!hasName) return false;
      return true;
    }
  }
  
  /// <summary>
  /// Fields are written in field-number order 1 to 5. Their names are picked by index because
  /// _valueDataFieldNames is sorted by name, not by number: index 3 is name, 4 string_data, 2
  /// int32_data, 0 bool_data and 1 double_data.
  /// </summary>
  public override void WriteTo(pb::ICodedOutputStream output) {
    int size = SerializedSize;
    string[] field_names = _valueDataFieldNames;
    if (hasName) {
      output.WriteString(1, field_names[3], Name);
    }
    if (hasStringData) {
      output.WriteString(2, field_names[4], StringData);
    }
    if (hasInt32Data) {
      output.WriteInt32(3, field_names[2], Int32Data);
    }
    if (hasBoolData) {
      output.WriteBool(4, field_names[0], BoolData);
    }
    if (hasDoubleData) {
      output.WriteDouble(5, field_names[1], DoubleData);
    }
  }
  
  /// <summary>
  /// -1 means not yet computed, since a real size is never negative. Caching holds because a
  /// message handed out by BuildPartial is not changed again: the builder copies it in
  /// PrepareBuilder before any later write.
  /// </summary>
  private int memoizedSerializedSize = -1;
  public override int SerializedSize {
    get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      // Example: Name "ab" costs 1 tag byte, 1 length byte and 2 data bytes, so 4. Int32Data 300
      // costs 1 + 2 = 3, BoolData 1 + 1 = 2 and DoubleData 1 + 8 = 9, for 18 in all. A negative
      // Int32Data is encoded as a 10-byte varint, so it costs 11.
      size = 0;
      if (hasName) {
        size += pb::CodedOutputStream.ComputeStringSize(1, Name);
      }
      if (hasStringData) {
        size += pb::CodedOutputStream.ComputeStringSize(2, StringData);
      }
      if (hasInt32Data) {
        size += pb::CodedOutputStream.ComputeInt32Size(3, Int32Data);
      }
      if (hasBoolData) {
        size += pb::CodedOutputStream.ComputeBoolSize(4, BoolData);
      }
      if (hasDoubleData) {
        size += pb::CodedOutputStream.ComputeDoubleSize(5, DoubleData);
      }
      memoizedSerializedSize = size;
      return size;
    }
  }
  
  /// <summary>
  /// XORs the hashes of the set fields into the type's hash, which keeps it consistent with Equals.
  /// Equal values in two fields cancel out: Name "x" with StringData "x" hashes the same as neither
  /// set.
  /// </summary>
  public override int GetHashCode() {
    int hash = GetType().GetHashCode();
    if (hasName) hash ^= name_.GetHashCode();
    if (hasStringData) hash ^= stringData_.GetHashCode();
    if (hasInt32Data) hash ^= int32Data_.GetHashCode();
    if (hasBoolData) hash ^= boolData_.GetHashCode();
    if (hasDoubleData) hash ^= doubleData_.GetHashCode();
    return hash;
  }

  /// <summary>
  /// Presence is compared before values, so a field left unset and one set explicitly to its
  /// default (Int32Data 0) make the messages unequal. double.Equals counts NaN as equal to NaN, so
  /// two messages with NaN DoubleData are equal.
  /// </summary>
  public override bool Equals(object obj) {
    ValueData other = obj as ValueData;
    if (other == null) return false;
    if (hasName != other.hasName || (hasName && !name_.Equals(other.name_))) return false;
    if (hasStringData != other.hasStringData || (hasStringData && !stringData_.Equals(other.stringData_))) return false;
    if (hasInt32Data != other.hasInt32Data || (hasInt32Data && !int32Data_.Equals(other.int32Data_))) return false;
    if (hasBoolData != other.hasBoolData || (hasBoolData && !boolData_.Equals(other.boolData_))) return false;
    if (hasDoubleData != other.hasDoubleData || (hasDoubleData && !doubleData_.Equals(other.doubleData_))) return false;
    return true;
  }
  
  public override void PrintTo(global::System.IO.TextWriter writer) {
    PrintField("name", hasName, name_, writer);
    PrintField("string_data", hasStringData, stringData_, writer);
    PrintField("int32_data", hasInt32Data, int32Data_, writer);
    PrintField("bool_data", hasBoolData, boolData_, writer);
    PrintField("double_data", hasDoubleData, doubleData_, writer);
  }
  #region MessageLite methods

  /// <summary>
  /// Every ParseFrom overload builds a fresh Builder, merges the input into it and returns
  /// BuildParsed. The registry is only passed through, since this message declares no extensions.
  /// </summary>
  public static ValueData ParseFrom(pb::ByteString data) {
    return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
  }
  public static ValueData ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
  }
  public static ValueData ParseFrom(byte[] data) {
    return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
  }
  public static ValueData ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
  }
  public static ValueData ParseFrom(global::System.IO.Stream input) {
    return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
  }
  public static ValueData ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
  }
  /// <summary>
  /// The delimited forms read a varint length prefix and then exactly that many message bytes, so
  /// several messages can follow one another on one stream.
  /// </summary>
  public static ValueData ParseDelimitedFrom(global::System.IO.Stream input) {
    return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
  }
  public static ValueData ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
  }
  public static ValueData ParseFrom(pb::ICodedInputStream input) {
    return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
  }
  public static ValueData ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
  }
  private ValueData MakeReadOnly() {
    return this;
  }
  
  public static Builder CreateBuilder() { return new Builder(); }
  /// <summary>
  /// Passes the message to the Builder as its prototype. The prototype is shared until the first
  /// change, when PrepareBuilder copies it.
  /// </summary>
  public override Builder ToBuilder() { return CreateBuilder(this); }
  public override Builder CreateBuilderForType() { return new Builder(); }
  public static Builder CreateBuilder(ValueData prototype) {
    return new Builder(prototype);
  }
  #endregion
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public sealed class Builder : pb::GeneratedBuilderLite<ValueData, Builder> {
    /// <summary>
    /// True while result is shared with someone else: the default instance, a prototype, or a
    /// message already returned by BuildPartial. It must be copied before any write.
    /// </summary>
    private bool resultIsReadOnly;
    private ValueData result;

    protected override Builder ThisBuilder {
      get { return this; }
    }
    #region Constructors
    public Builder() {
      result = DefaultInstance;
      resultIsReadOnly = true;
    }
    internal Builder(ValueData cloneFrom) {
      result = cloneFrom;
      resultIsReadOnly = true;
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Copy-on-write. The flag is cleared before MergeFrom(original) because MergeFrom and the
    /// setters all call PrepareBuilder again; with the flag still set they would copy again without
    /// end. If original is the default instance, MergeFrom returns at once and the new copy stays
    /// empty.
    /// </summary>
    private ValueData PrepareBuilder() {
      if (resultIsReadOnly) {
        ValueData original = result;
        result = new ValueData();
        resultIsReadOnly = false;
        MergeFrom(original);
      }
      return result;
    }
    #endregion
    /// <summary>
    /// Reads result without copying it, so checking does not cost a copy of a shared instance.
    /// </summary>
    public override bool IsInitialized {
      get { return result.IsInitialized; }
    }
    
    protected override ValueData MessageBeingBuilt {
      get { return PrepareBuilder(); }
    }
    
    /// <summary>
    /// Only drops the reference and writes nothing into result, so messages already built by this
    /// builder keep their values.
    /// </summary>
    public override Builder Clear() {
      result = DefaultInstance;
      resultIsReadOnly = true;
      return this;
    }
    
    /// <summary>
    /// A shared result can be shared by the clone too. A private one is copied field by field into
    /// a new builder, so the two builders never write into the same instance.
    /// </summary>
    public override Builder Clone() {
      if (resultIsReadOnly) {
        return new Builder(result);
      } else {
        return new Builder().MergeFrom(result);
      }
    }

    public override ValueData DefaultInstanceForType {
      get { return global::ValueData.DefaultInstance; }
    }
    
    /// <summary>
    /// Returns the same instance and marks it shared, so the next setter copies it first. Example:
    /// after SetName("a"), m = BuildPartial() and then SetName("b"), m.Name is still "a". Required
    /// fields are not checked here.
    /// </summary>
    public override ValueData BuildPartial() {
      if (resultIsReadOnly) {
        return result;
      }
      resultIsReadOnly = true;
      return result.MakeReadOnly();
    }

    public override Builder MergeFrom(pb::IMessageLite other) {
      if (other is ValueData) {
        return MergeFrom((ValueData) other);
      } else {
        base.MergeFrom(other);
        return this;
      }
    }

    /// <summary>
    /// Fields set in other overwrite this builder's values, and unset ones leave them as they are.
    /// Example: this has Name "a" and Int32Data 5, other has only Name "b", and the result is Name
    /// "b", Int32Data 5. Only the default instance itself is skipped by reference; an empty copy
    /// still forces PrepareBuilder.
    /// </summary>
    public override Builder MergeFrom(ValueData other) {
      if (other == global::ValueData.DefaultInstance) return this;
      PrepareBuilder();
      if (other.HasName) {
        Name = other.Name;
      }
      if (other.HasStringData) {
        StringData = other.StringData;
      }
      if (other.HasInt32Data) {
        Int32Data = other.Int32Data;
      }
      if (other.HasBoolData) {
        BoolData = other.BoolData;
      }
      if (other.HasDoubleData) {
        DoubleData = other.DoubleData;
      }
      return this;
    }

    public override Builder MergeFrom(pb::ICodedInputStream input) {
      return MergeFrom(input, pb::ExtensionRegistry.Empty);
    }

    public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      // Must come before the loop, because the cases below write straight into result's fields.
      // Without it they could write into the shared default instance or a built message.
      PrepareBuilder();
      uint tag;
      string field_name;
      while (input.ReadTag(out tag, out field_name)) {
      // A stream that gives field names instead of numbers reports tag 0 with the name. The name
      // is binary-searched in the ordinal-sorted name array and mapped to the tag at the same
      // index: "int32_data" is found at index 2 and becomes tag 24. Unknown names go to
      // ParseUnknownField.
      if(tag == 0 && field_name != null) {
        int field_ordinal = global::System.Array.BinarySearch(_valueDataFieldNames, field_name, global::System.StringComparer.Ordinal);
        if(field_ordinal >= 0)
          tag = _valueDataFieldTags[field_ordinal];
        else {
          ParseUnknownField(input, extensionRegistry, tag, field_name);
          continue;
        }
      }
      // A tag matches only if both field number and wire type match. Field 3 sent as fixed32
      // (3<<3|5 = 29) is not 24, so it falls to default and is passed to ParseUnknownField. An
      // end-group tag ends the merge, for a message embedded as a group.
      switch (tag) {
          case 0: {
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              return this;
            }
            ParseUnknownField(input, extensionRegistry, tag, field_name);
            break;
          }
          case 10: {
            // Each read overwrites the previous value, so when a field repeats in the input the
            // last occurrence wins. These writes skip the setters' null checks.
            result.hasName = input.ReadString(ref result.name_);
            break;
          }
          case 18: {
            result.hasStringData = input.ReadString(ref result.stringData_);
            break;
          }
          case 24: {
            result.hasInt32Data = input.ReadInt32(ref result.int32Data_);
            break;
          }
          case 32: {
            result.hasBoolData = input.ReadBool(ref result.boolData_);
            break;
          }
          case 41: {
            result.hasDoubleData = input.ReadDouble(ref result.doubleData_);
            break;
          }
        }
      }
      
      return this;
    }
    #region Properties

    public bool HasName {
      get { return result.hasName; }
    }
    public string Name {
      get { return result.Name; }
      set { SetName(value); }
    }
    /// <summary>
    /// The null check runs before PrepareBuilder, so a rejected value leaves the builder and any
    /// shared instance untouched. The Name setter goes through here, and SetStringData follows the
    /// same order.
    /// </summary>
    public Builder SetName(string value) {
      pb::ThrowHelper.ThrowIfNull(value, "value");
      PrepareBuilder();
      result.hasName = true;
      result.name_ = value;
      return this;
    }
    /// <summary>
    /// Still copies a shared result first, then resets both the flag and the value to the defaults
    /// that WriteTo and Equals expect for an unset field.
    /// </summary>
    public Builder ClearName() {
      PrepareBuilder();
      result.hasName = false;
      result.name_ = "";
      return this;
    }

    public bool HasStringData {
      get { return result.hasStringData; }
    }
    public string StringData {
      get { return result.StringData; }
      set { SetStringData(value); }
    }
    public Builder SetStringData(string value) {
      pb::ThrowHelper.ThrowIfNull(value, "value");
      PrepareBuilder();
      result.hasStringData = true;
      result.stringData_ = value;
      return this;
    }
    public Builder ClearStringData() {
      PrepareBuilder();
      result.hasStringData = false;
      result.stringData_ = "";
      return this;
    }

    public bool HasInt32Data {
      get { return result.hasInt32Data; }
    }
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Matches what the proto is defining")]
    public int Int32Data {
      get { return result.Int32Data; }
      set { SetInt32Data(value); }
    }
    /// <summary>
    /// No check is needed: every int is valid, though negatives cost the most to serialize (see
    /// SerializedSize).
    /// </summary>
    public Builder SetInt32Data(int value) {
      PrepareBuilder();
      result.hasInt32Data = true;
      result.int32Data_ = value;
      return this;
    }
    public Builder ClearInt32Data() {
      PrepareBuilder();
      result.hasInt32Data = false;
      result.int32Data_ = 0;
      return this;
    }

    public bool HasBoolData {
      get { return result.hasBoolData; }
    }
    public bool BoolData {
      get { return result.BoolData; }
      set { SetBoolData(value); }
    }
    public Builder SetBoolData(bool value) {
      PrepareBuilder();
      result.hasBoolData = true;
      result.boolData_ = value;
      return this;
    }
    public Builder ClearBoolData() {
      PrepareBuilder();
      result.hasBoolData = false;
      result.boolData_ = false;
      return this;
    }

    public bool HasDoubleData {
      get { return result.hasDoubleData; }
    }
    public double DoubleData {
      get { return result.DoubleData; }
      set { SetDoubleData(value); }
    }
    public Builder SetDoubleData(double value) {
      PrepareBuilder();
      result.hasDoubleData = true;
      result.doubleData_ = value;
      return this;
    }
    public Builder ClearDoubleData() {
      PrepareBuilder();
      result.hasDoubleData = false;
      result.doubleData_ = 0D;
      return this;
    }
    #endregion
  }
  /// <summary>
  /// The comparison's result is discarded. Reading Proto.ListMessage.Descriptor forces that type's
  /// static initialization to run before ValueData is first used.
  /// </summary>
  static ValueData() {
    object.ReferenceEquals(global::Proto.ListMessage.Descriptor, null);
  }
}

#endregion


#pragma warning restore 1591, 0612
