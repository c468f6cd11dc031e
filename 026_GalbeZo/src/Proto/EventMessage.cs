/*
 * Declares the extension that marks a BaseMessage as an event, and registers it so a parser given
 * the registry recognizes it. Parameter registers it along with the other five before each parse.
 */
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using Google.ProtocolBuffers.Descriptors;
using pb = global::Google.ProtocolBuffers;
using pbd = global::Google.ProtocolBuffers.Descriptors;

namespace Proto {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ProtoGen", "2.4.1.473")]
  public static class EventMessage {
    #region Extension registration
    public static void RegisterAllExtensions(pb::ExtensionRegistry registry) {
      registry.Add(global::Proto.EventMessage.EventMessageExt);
    }
    #endregion
    #region Static variables
    internal static readonly object Descriptor;
    #endregion
    #region Extensions
    /// <summary>
    /// The peer must use the same number 104, or it will not find the event payload.
    /// </summary>
    public const int EventMessageExtFieldNumber = 104;
    public static pb::GeneratedExtensionLite<global::BaseMessage, global::EventMessage> EventMessageExt;
    #endregion
    static EventMessage() {
      Descriptor = null;
      // Binds field 104 of the global BaseMessage to a nested global EventMessage, stored as a
      // message-typed field.
      EventMessageExt = new pb::GeneratedExtensionLite<global::BaseMessage, global::EventMessage>(
          "EventMessage_ext", 
          global::BaseMessage.DefaultInstance, 
          null, 
          global::EventMessage.DefaultInstance, 
          null, 
          EventMessageExtFieldNumber, 
          pbd::FieldType.Message);
    }
  }
}
