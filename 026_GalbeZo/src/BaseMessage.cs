/*
 * Defines an immutable protocol-buffer message with four scalar fields and extension support, plus
 * the nested Builder that creates it. The Builder copies on write. It shares a read-only message
 * until the first change, then edits a private copy, and BuildPartial hands that copy out and
 * marks it shared again. Parsing runs through Builder.MergeFrom(ICodedInputStream), which maps
 * wire tags to fields, and then BuildParsed. Writing goes through WriteTo in field-number order,
 * followed by extensions, with SerializedSize cached per instance. A message counts as initialized
 * only when ValueName and LastModifier are set and its extensions are initialized.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
[global::System.Diagnostics.DebuggerNonUserCode]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
public sealed class BaseMessage : pb::ExtendableMessageLite<BaseMessage, BaseMessage.Builder> {
  /// <summary>
  /// The shared empty instance that every new or cleared Builder starts from; builders never write
  /// into it, because PrepareBuilder swaps in a fresh copy before the first change.
  /// </summary>
  private static readonly BaseMessage defaultInstance = new BaseMessage().MakeReadOnly();

  public static BaseMessage DefaultInstance {
    get { return defaultInstance; }
  }
  public override BaseMessage DefaultInstanceForType {
    get { return DefaultInstance; }
  }

  protected override BaseMessage ThisMessage {
    get { return this; }
  }

  #region Static variables
  /// <summary>
  /// Names are kept in ordinal sorted order because MergeFrom binary-searches them, and each name's
  /// tag sits at the same index in _baseMessageFieldTags; WriteTo picks names by these indices, so
  /// ValueName is index 3, not 0.
  /// </summary>
  private static readonly string[] _baseMessageFieldNames = new string[] { "Active", "Force", "LastModifier", "ValueName" };
  /// <summary>
  /// Each tag is the field number shifted left three bits plus the wire type: ValueName is (1
  /// &lt;&lt; 3) | 2 = 10 as a length-delimited string, Active is (2 &lt;&lt; 3) | 0 = 16,
  /// LastModifier 5 gives 40 and Force 7 gives 56, the last three as varints.
  /// </summary>
  private static readonly uint[] _baseMessageFieldTags = new uint[] { 16, 56, 40, 10 };
  #endregion

  #region Constructors
  private BaseMessage() { }
  #endregion

  public const int ValueNameFieldNumber = 1;
  /// <summary>
  /// Each field keeps a has flag beside its value, so an explicitly set false, zero or empty string
  /// can be told apart from an unset field; Equals, GetHashCode, WriteTo and SerializedSize all
  /// check the flag first.
  /// </summary>
  private bool hasValueName;
  private string valueName_ = "";
  public bool HasValueName {
    get { return hasValueName; }
  }
  public string ValueName {
    get { return valueName_; }
  }

  public const int ActiveFieldNumber = 2;
  private bool hasActive;
  private bool active_;
  public bool HasActive {
    get { return hasActive; }
  }
  public bool Active {
    get { return active_; }
  }

  public const int LastModifierFieldNumber = 5;
  private bool hasLastModifier;
  private int lastModifier_;
  public bool HasLastModifier {
    get { return hasLastModifier; }
  }
  [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Matches what the proto is defining")]
  public int LastModifier {
    get { return lastModifier_; }
  }

  public const int ForceFieldNumber = 7;
  private bool hasForce;
  private bool force_;
  public bool HasForce {
    get { return hasForce; }
  }
  public bool Force {
    get { return force_; }
  }

  /// <summary>
  /// ValueName and LastModifier must both be present, while Active and Force may be absent;
  /// extensions are checked last.
  /// </summary>
  public override bool IsInitialized {
    get {
      if (!hasValueName) return false;
      if (!hasLastModifier) return false;
      return ExtensionsAreInitialized;
    }
  }
  
  /// <summary>
  /// Fields are written in ascending field-number order (1, 2, 5, 7), each only when its has flag
  /// is set, so unset fields cost no bytes.
  /// </summary>
  public override void WriteTo(pb::ICodedOutputStream output) {
    int size = SerializedSize;
    string[] field_names = _baseMessageFieldNames;
    pb::ExtendableMessageLite<BaseMessage, BaseMessage.Builder>.ExtensionWriter extensionWriter = CreateExtensionWriter(this);
    if (hasValueName) {
      output.WriteString(1, field_names[3], ValueName);
    }
    if (hasActive) {
      output.WriteBool(2, field_names[0], Active);
    }
    if (hasLastModifier) {
      output.WriteInt32(5, field_names[2], LastModifier);
    }
    if (hasForce) {
      output.WriteBool(7, field_names[1], Force);
    }
    // Writes every extension whose field number is below 536870912, which is 2^29, one past the
    // largest field number protobuf allows, so all extensions follow the regular fields.
    extensionWriter.WriteUntil(536870912, output);
  }
  
  /// <summary>
  /// -1 marks the size as not yet computed, since a real size is never negative; the getter fills
  /// it on first use and returns the cached value after that.
  /// </summary>
  private int memoizedSerializedSize = -1;
  public override int SerializedSize {
    get {
      int size = memoizedSerializedSize;
      if (size != -1) return size;

      size = 0;
      if (hasValueName) {
        size += pb::CodedOutputStream.ComputeStringSize(1, ValueName);
      }
      if (hasActive) {
        size += pb::CodedOutputStream.ComputeBoolSize(2, Active);
      }
      if (hasLastModifier) {
        size += pb::CodedOutputStream.ComputeInt32Size(5, LastModifier);
      }
      if (hasForce) {
        size += pb::CodedOutputStream.ComputeBoolSize(7, Force);
      }
      // Example: with only ValueName "ab" set, the string costs 1 tag byte + 1 length byte + 2
      // bytes = 4, plus whatever the extensions need.
      size += ExtensionsSerializedSize;
      memoizedSerializedSize = size;
      return size;
    }
  }
  
  /// <summary>
  /// Starts from the type's hash and XORs in each present field, so messages that Equals treats as
  /// equal get the same hash; absent fields contribute nothing.
  /// </summary>
  public override int GetHashCode() {
    int hash = GetType().GetHashCode();
    if (hasValueName) hash ^= valueName_.GetHashCode();
    if (hasActive) hash ^= active_.GetHashCode();
    if (hasLastModifier) hash ^= lastModifier_.GetHashCode();
    if (hasForce) hash ^= force_.GetHashCode();
    hash ^= base.GetHashCode();
    return hash;
  }

  public override bool Equals(object obj) {
    BaseMessage other = obj as BaseMessage;
    if (other == null) return false;
    // Presence must match on both sides, and values are compared only when both have the field.
    if (hasValueName != other.hasValueName || (hasValueName && !valueName_.Equals(other.valueName_))) return false;
    if (hasActive != other.hasActive || (hasActive && !active_.Equals(other.active_))) return false;
    if (hasLastModifier != other.hasLastModifier || (hasLastModifier && !lastModifier_.Equals(other.lastModifier_))) return false;
    if (hasForce != other.hasForce || (hasForce && !force_.Equals(other.force_))) return false;
    // Any remaining comparison is left to the base class.
    if (!base.Equals(other)) return false;
    return true;
  }
  
  public override void PrintTo(global::System.IO.TextWriter writer) {
    PrintField("ValueName", hasValueName, valueName_, writer);
    PrintField("Active", hasActive, active_, writer);
    PrintField("LastModifier", hasLastModifier, lastModifier_, writer);
    PrintField("Force", hasForce, force_, writer);
    base.PrintTo(writer);
  }
  #region MessageLite methods

  /// <summary>
  /// Every ParseFrom and ParseDelimitedFrom overload takes the same path: a fresh Builder merges
  /// the input, then BuildParsed produces the message; the registry variants pass the registry into
  /// the merge so extension fields can be resolved.
  /// </summary>
  public static BaseMessage ParseFrom(pb::ByteString data) {
    return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
  }
  public static BaseMessage ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
  }
  public static BaseMessage ParseFrom(byte[] data) {
    return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
  }
  public static BaseMessage ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
  }
  public static BaseMessage ParseFrom(global::System.IO.Stream input) {
    return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
  }
  public static BaseMessage ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
  }
  public static BaseMessage ParseDelimitedFrom(global::System.IO.Stream input) {
    return ((Builder) CreateBuilder().MergeDelimitedFrom(input)).BuildParsed();
  }
  public static BaseMessage ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeDelimitedFrom(input, extensionRegistry)).BuildParsed();
  }
  public static BaseMessage ParseFrom(pb::ICodedInputStream input) {
    return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
  }
  public static BaseMessage ParseFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
    return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
  }
  /// <summary>
  /// Changes no state; read-only status is tracked by the Builder's resultIsReadOnly flag, not by
  /// the message itself.
  /// </summary>
  private BaseMessage MakeReadOnly() {
    return this;
  }
  
  public static Builder CreateBuilder() { return new Builder(); }
  /// <summary>
  /// The returned builder shares this message until its first change, so nothing is copied unless
  /// something is edited.
  /// </summary>
  public override Builder ToBuilder() { return CreateBuilder(this); }
  public override Builder CreateBuilderForType() { return new Builder(); }
  public static Builder CreateBuilder(BaseMessage prototype) {
    return new Builder(prototype);
  }
  #endregion
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public sealed class Builder : pb::ExtendableBuilderLite<BaseMessage, Builder> {
    /// <summary>
    /// True while result may be shared, as with the default instance, a prototype or a message
    /// already handed out by BuildPartial; every setter goes through PrepareBuilder, which copies
    /// before writing.
    /// </summary>
    private bool resultIsReadOnly;
    private BaseMessage result;

    protected override Builder ThisBuilder {
      get { return this; }
    }
    #region Constructors
    public Builder() {
      result = DefaultInstance;
      resultIsReadOnly = true;
    }
    internal Builder(BaseMessage cloneFrom) {
      result = cloneFrom;
      resultIsReadOnly = true;
    }
    #endregion

    #region Private methods
    /// <summary>
    /// The flag is cleared before MergeFrom(original) runs because MergeFrom calls PrepareBuilder
    /// again; with the flag still set, that call would copy once more and recurse without end.
    /// </summary>
    private BaseMessage PrepareBuilder() {
      if (resultIsReadOnly) {
        BaseMessage original = result;
        result = new BaseMessage();
        resultIsReadOnly = false;
        MergeFrom(original);
      }
      return result;
    }
    #endregion
    public override bool IsInitialized {
      get { return result.IsInitialized; }
    }
    
    protected override BaseMessage MessageBeingBuilt {
      get { return PrepareBuilder(); }
    }
    
    /// <summary>
    /// Falls back to the shared default instance instead of clearing fields one by one; the next
    /// change copies it.
    /// </summary>
    public override Builder Clear() {
      result = DefaultInstance;
      resultIsReadOnly = true;
      return this;
    }
    
    /// <summary>
    /// A read-only result can be shared by the new builder as it is, while a result still being
    /// edited is copied field by field so the two builders never write into the same message.
    /// </summary>
    public override Builder Clone() {
      if (resultIsReadOnly) {
        return new Builder(result);
      } else {
        return new Builder().MergeFrom(result);
      }
    }

    public override BaseMessage DefaultInstanceForType {
      get { return global::BaseMessage.DefaultInstance; }
    }
    
    /// <summary>
    /// Returns the message without checking IsInitialized and marks it read-only, so later setters
    /// on this builder copy it instead of changing the message already returned.
    /// </summary>
    public override BaseMessage BuildPartial() {
      if (resultIsReadOnly) {
        return result;
      }
      resultIsReadOnly = true;
      return result.MakeReadOnly();
    }

    /// <summary>
    /// Messages of any other type are handed to the base class.
    /// </summary>
    public override Builder MergeFrom(pb::IMessageLite other) {
      if (other is BaseMessage) {
        return MergeFrom((BaseMessage) other);
      } else {
        base.MergeFrom(other);
        return this;
      }
    }

    public override Builder MergeFrom(BaseMessage other) {
      // Merging the default instance would add nothing, so it returns early without forcing a
      // copy.
      if (other == global::BaseMessage.DefaultInstance) return this;
      PrepareBuilder();
      // Only fields the other message has set are copied, and they overwrite this builder's
      // values; merging {Active=true} into {ValueName="x", Active=false} gives {ValueName="x",
      // Active=true}.
      if (other.HasValueName) {
        ValueName = other.ValueName;
      }
      if (other.HasActive) {
        Active = other.Active;
      }
      if (other.HasLastModifier) {
        LastModifier = other.LastModifier;
      }
      if (other.HasForce) {
        Force = other.Force;
      }
      this.MergeExtensionFields(other);
      return this;
    }

    public override Builder MergeFrom(pb::ICodedInputStream input) {
      return MergeFrom(input, pb::ExtensionRegistry.Empty);
    }

    /// <summary>
    /// Reads tag by tag until the input runs out or an end-group tag closes an enclosing group. For
    /// example, bytes 0x28 0x07 give tag 40, which is field 5 as a varint, so LastModifier becomes
    /// 7 and its has flag is set.
    /// </summary>
    public override Builder MergeFrom(pb::ICodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      PrepareBuilder();
      uint tag;
      string field_name;
      while (input.ReadTag(out tag, out field_name)) {
      // A zero tag with a field name means the field arrived by name; "Force" is found at index 1
      // and mapped to tag 56, while an unmatched name is passed to ParseUnknownField.
      if(tag == 0 && field_name != null) {
        int field_ordinal = global::System.Array.BinarySearch(_baseMessageFieldNames, field_name, global::System.StringComparer.Ordinal);
        if(field_ordinal >= 0)
          tag = _baseMessageFieldTags[field_ordinal];
        else {
          ParseUnknownField(input, extensionRegistry, tag, field_name);
          continue;
        }
      }
      switch (tag) {
          case 0: {
            // A zero tag without a name is not a valid field and aborts the parse.
            throw pb::InvalidProtocolBufferException.InvalidTag();
          }
          default: {
            // An end-group tag ends this message when it is nested as a group, leaving the rest of
            // the input to the caller.
            if (pb::WireFormat.IsEndGroupTag(tag)) {
              return this;
            }
            // Any other tag, including extension fields, goes to ParseUnknownField together with
            // the registry.
            ParseUnknownField(input, extensionRegistry, tag, field_name);
            break;
          }
          case 10: {
            // Each Read call stores the value through the ref argument, and its bool result
            // becomes the field's has flag.
            result.hasValueName = input.ReadString(ref result.valueName_);
            break;
          }
          case 16: {
            result.hasActive = input.ReadBool(ref result.active_);
            break;
          }
          case 40: {
            result.hasLastModifier = input.ReadInt32(ref result.lastModifier_);
            break;
          }
          case 56: {
            result.hasForce = input.ReadBool(ref result.force_);
            break;
          }
        }
      }
      
      return this;
    }
    #region Properties

    public bool HasValueName {
      get { return result.hasValueName; }
    }
    public string ValueName {
      get { return result.ValueName; }
      set { SetValueName(value); }
    }
    /// <summary>
    /// Null is rejected before PrepareBuilder runs, so a failed call leaves the builder untouched;
    /// an empty string is accepted and counts as set.
    /// </summary>
    public Builder SetValueName(string value) {
      pb::ThrowHelper.ThrowIfNull(value, "value");
      PrepareBuilder();
      result.hasValueName = true;
      result.valueName_ = value;
      return this;
    }
    /// <summary>
    /// Resets the value to the empty string as well as clearing the flag, matching a fresh message.
    /// </summary>
    public Builder ClearValueName() {
      PrepareBuilder();
      result.hasValueName = false;
      result.valueName_ = "";
      return this;
    }

    public bool HasActive {
      get { return result.hasActive; }
    }
    public bool Active {
      get { return result.Active; }
      set { SetActive(value); }
    }
    /// <summary>
    /// Like every setter here, it copies a shared result first, then sets flag and value and
    /// returns the builder for chaining.
    /// </summary>
    public Builder SetActive(bool value) {
      PrepareBuilder();
      result.hasActive = true;
      result.active_ = value;
      return this;
    }
    public Builder ClearActive() {
      PrepareBuilder();
      result.hasActive = false;
      result.active_ = false;
      return this;
    }

    public bool HasLastModifier {
      get { return result.hasLastModifier; }
    }
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Matches what the proto is defining")]
    public int LastModifier {
      get { return result.LastModifier; }
      set { SetLastModifier(value); }
    }
    public Builder SetLastModifier(int value) {
      PrepareBuilder();
      result.hasLastModifier = true;
      result.lastModifier_ = value;
      return this;
    }
    public Builder ClearLastModifier() {
      PrepareBuilder();
      result.hasLastModifier = false;
      result.lastModifier_ = 0;
      return this;
    }

    public bool HasForce {
      get { return result.hasForce; }
    }
    public bool Force {
      get { return result.Force; }
      set { SetForce(value); }
    }
    public Builder SetForce(bool value) {
      PrepareBuilder();
      result.hasForce = true;
      result.force_ = value;
      return this;
    }
    public Builder ClearForce() {
      PrepareBuilder();
      result.hasForce = false;
      result.force_ = false;
      return this;
    }
    #endregion
  }
  /// <summary>
  /// Reading Proto.BaseMessage.Descriptor forces that type's static initialization before this
  /// class is first used; the comparison's result is discarded.
  /// </summary>
  static BaseMessage() {
    object.ReferenceEquals(global::Proto.BaseMessage.Descriptor, null);
  }
}

#endregion


#pragma warning restore 1591, 0612
