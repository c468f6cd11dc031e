/*
 * Declares the extension that attaches a bool payload to a BaseMessage, and registers it so a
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
  public static class BoolMessage {
    #region Extension registration
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
      registry.Add(global::Proto.BoolMessage.BoolMessageExt);
    }
    #endregion
    #region Static variables
    internal static readonly object Descriptor;
    #endregion
    #region Extensions
    /// <summary>
    /// The peer must use the same number 103, or it will not find the bool payload.
    /// </summary>
    public const int BoolMessageExtFieldNumber = 103;
    public static pb::GeneratedExtensionLite<global::BaseMessage, global::BoolMessage> BoolMessageExt;
    #endregion
    static BoolMessage() {
      Descriptor = null;
      // Binds field 103 of the global BaseMessage to a nested global BoolMessage, stored as a
      // message-typed field.
      BoolMessageExt = new pb::GeneratedExtensionLite<global::BaseMessage, global::BoolMessage>(
          "BoolMessage_ext", 
          global::BaseMessage.DefaultInstance, 
          null, 
          global::BoolMessage.DefaultInstance, 
          null, 
          BoolMessageExtFieldNumber, 
          pbd::FieldType.Message);
    }
  }
}
