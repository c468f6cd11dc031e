/*
 * Declares the extension that attaches an int32 payload to a BaseMessage, and registers it so a
 * parser given the registry recognizes it. Parameter registers it along with the other five before
 * each parse.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using pb = global::Google.ProtocolBuffers;
using pbd = global::Google.ProtocolBuffers.Descriptors;

namespace Proto {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public static class Int32Message {
    #region Extension registration
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
      registry.Add(global::Proto.Int32Message.Int32MessageExt);
    }
    #endregion
    #region Static variables
    internal static readonly object Descriptor;
    #endregion
    #region Extensions
    /// <summary>
    /// The peer must use the same number 101, or it will not find the int32 payload.
    /// </summary>
    public const int Int32MessageExtFieldNumber = 101;
    public static pb::GeneratedExtensionLite<global::BaseMessage, global::Int32Message> Int32MessageExt;
    #endregion
    static Int32Message() {
      Descriptor = null;
      // Binds field 101 of the global BaseMessage to a nested global Int32Message, stored as a
      // message-typed field.
      Int32MessageExt = new pb::GeneratedExtensionLite<global::BaseMessage, global::Int32Message>(
          "Int32Message_ext", 
          global::BaseMessage.DefaultInstance, 
          null, 
          global::Int32Message.DefaultInstance, 
          null, 
          Int32MessageExtFieldNumber, 
          pbd::FieldType.Message);
    }
  }
}
