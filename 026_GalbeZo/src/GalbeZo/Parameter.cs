/*
 * A named, typed value that peers exchange as a protobuf BaseMessage carrying one type-specific
 * extension. The value's exact runtime type, looked up in typeDict, picks the extension when
 * writing; when reading, whichever known extension is present sets the value. setValue and the
 * composite methods take m_Lock and set LastModifier to -1. ValueChanged fires from setValue, Copy
 * and commitCompositeValues. List entries are edited with setCompositeValue or
 * clearCompositeValues and announced only when commitCompositeValues runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Google.ProtocolBuffers;
using Proto;

namespace GalbeZo
{
    public class Parameter
    {
        public delegate void ValueChangedHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised synchronously by triggerValueChanged while m_Lock is held.
        /// </summary>
        public event GalbeZo.Parameter.ValueChangedHandler ValueChanged;

        //To make interface able to become thread safe on lists 
        private Object m_Lock = new Object();
        
        // Info
        private static Dictionary<Type, ParameterType_t> typeDict = new Dictionary<Type, ParameterType_t>()
        {
              { typeof(Int32),   ParameterType_t.INT32VALUE_TYPE },
              { typeof(String),  ParameterType_t.STRINGVALUE_TYPE },
              { typeof(Boolean), ParameterType_t.BOOLVALUE_TYPE },
              { typeof(EventType), ParameterType_t.EVENT_TYPE },
              { typeof(ListType),ParameterType_t.LISTVALUE_TYPE },
              { typeof(Double), ParameterType_t.DOUBLEVALUE_TYPE },
              { typeof(Object), ParameterType_t.UNKNOWN_TYPE}
        };//dicitionary switch

        // Values
        private string m_Name;

        /// <summary>
        /// Its runtime type decides getType(): int, string, bool, double, EventType or ListType.
        /// Anything else is UNKNOWN_TYPE and cannot be serialized.
        /// </summary>
        private object m_Value; 
        /// <summary>
        /// Never written to the wire. It is set by the three-argument setValue, by Copy, or by a
        /// received message that carries a default.
        /// </summary>
        private object m_DefaultValue;
        /// <summary>
        /// True when the constructor's default is anything but a plain object, or when a received
        /// message said it had one.
        /// </summary>
        private bool m_HasDefault;

        /// <summary>
        /// Starts true and is written on every serialize. Parsing overwrites it only when the
        /// message has the field.
        /// </summary>
        private bool m_Active;
        private bool m_HasActive;

        /// <summary>
        /// -1 means changed locally and not yet attributed. NetworkServer turns it into 0 (server)
        /// before sending, and client ids start at 1.
        /// </summary>
        private int m_LastModifier;

        /// <summary>
        /// Written on every serialize; the constructors leave it false.
        /// </summary>
        private bool m_Force;
        private bool m_HasForce;

        /// <summary>
        /// Set by composite edits and cleared by commitCompositeValues, which fires ValueChanged
        /// only when this flag was set.
        /// </summary>
        private bool m_CompositeHasChanged;

        private Parameter(String a_name, object a_value, object a_defaultValue)
        {
            m_Name = a_name;
            m_Value = a_value;

            m_DefaultValue = a_defaultValue;
            // The check uses the exact type, so the public constructors, which pass new object(),
            // always give false.
            m_HasDefault = m_DefaultValue.GetType() != typeof(object);

            m_LastModifier = -1;

            m_CompositeHasChanged = false;

            m_Active = true;
        }

        private Parameter(String a_name, object a_value)
            : this(a_name, a_value, new object())
        {
        }

        /******* OVERLOADED CONSTRUCTORS *******/
        public Parameter(string a_name, ListType a_value)
            : this(a_name, (object)a_value)
        {
        }
        public Parameter(string a_name, int a_value)
            : this(a_name, (object)a_value)
        {
        }
        public Parameter(string a_name, string a_value)
            : this(a_name, (object)a_value)
        {
        }
        public Parameter(string a_name, double a_value)
            : this(a_name, (object)a_value)
        {
        }
        public Parameter(string a_name, bool a_value)
            : this(a_name, (object)a_value)
        {
        }
        /// <summary>
        /// Empty name and a plain object value: getType returns UNKNOWN_TYPE, and serializing
        /// throws until setValue or a parse fills the value.
        /// </summary>
        public Parameter()
            : this("", new object(), new object())
        {
        }


        /// <summary>
        /// Copies fields from copy under this instance's lock only, then fires ValueChanged.
        /// m_Force, m_HasActive and m_HasForce keep this instance's values. The value object itself
        /// is shared, so a ListType is afterwards edited through both instances.
        /// </summary>
        public void Copy(Parameter copy)
        {
            lock (m_Lock)
            {
                m_Name = copy.m_Name;
                m_Value = copy.m_Value;

                m_DefaultValue = copy.m_DefaultValue;
                m_HasDefault = copy.m_HasDefault;

                m_LastModifier = copy.m_LastModifier;
                m_CompositeHasChanged = copy.m_CompositeHasChanged;

                m_Active = copy.m_Active;

                triggerValueChanged();
            }
        }

        /// <summary>
        /// Replaces the value whatever its type, so a parameter can change kind, for example from
        /// int to string, and getType follows.
        /// </summary>
        public void setValue(object a_Value, bool a_Force = false)
        {
            lock (m_Lock)
            {
                m_Value = a_Value;
                m_Force = a_Force;
                m_LastModifier = -1;
                triggerValueChanged();
            }
        }

        /// <summary>
        /// Like the other overload, a_Force is stored in m_Force.
        /// </summary>
        public void setValue(object a_Value, object a_DefaultValue, bool a_Force = false)
        {
            // m_HasDefault is not recomputed here, so it keeps its earlier value whatever
            // a_DefaultValue is.
            lock (m_Lock)
            {
                m_Value = a_Value;
                m_DefaultValue = a_DefaultValue;
                m_Force = a_Force;
                m_LastModifier = -1;
                triggerValueChanged();
            }
        }

        /// <summary>
        /// Returns the stored object itself, without the lock. For a list, edits made through it
        /// bypass setCompositeValue and CompositeHasChanged.
        /// </summary>
        public object getValue()
        {
            return m_Value;
        }

        public bool isActive()
        {
            return m_Active;
        }

        // Gets and sets and triggers
        public String Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// The setter does not fire ValueChanged. NetworkServer uses it before sends, and parsing
        /// overwrites the field directly.
        /// </summary>
        public int LastModifier
        {
            get { return m_LastModifier; }
            set
            {
                lock (m_Lock)
                {
                    m_LastModifier = value;
                }
            }
        }

        /// <summary>
        /// Throws NotImplementedException for UNKNOWN_TYPE. An event is sent with Data true (it
        /// fired). Defaults are never written.
        /// </summary>
        public void serializeToByteArray(ref byte[] bytes)
        {
            lock (m_Lock)
            {
                // These base fields are set every time, so each message carries name, modifier,
                // active and force.
                BaseMessage.Builder baseMessageBuilder = BaseMessage.CreateBuilder();
                baseMessageBuilder.SetValueName(m_Name);
                baseMessageBuilder.SetLastModifier(m_LastModifier);
                baseMessageBuilder.SetActive(m_Active);
                baseMessageBuilder.SetForce(m_Force);
                

                // The exact runtime type of m_Value chooses the case. A type deriving from
                // ListType does not match and reaches the default, which throws.
                ParameterType_t type = getType();
                switch (type)
                {
                    case ParameterType_t.STRINGVALUE_TYPE:
                        StringMessage.Builder stringMessageBuilder = StringMessage.CreateBuilder();
                        stringMessageBuilder.SetData((string)m_Value);
                        StringMessage stringMessage = stringMessageBuilder.Build();
                        baseMessageBuilder.SetExtension(Proto.StringMessage.StringMessageExt, stringMessage);
                        break;
                    case ParameterType_t.BOOLVALUE_TYPE:
                        BoolMessage.Builder boolMessageBuilder = BoolMessage.CreateBuilder();
                        boolMessageBuilder.SetData((bool)m_Value);
                        BoolMessage boolMessage = boolMessageBuilder.Build();
                        baseMessageBuilder.SetExtension(Proto.BoolMessage.BoolMessageExt, boolMessage);
                        break;
                    case ParameterType_t.DOUBLEVALUE_TYPE:
                        DoubleMessage.Builder doubleMessageBuilder = DoubleMessage.CreateBuilder();
                        doubleMessageBuilder.SetData((double)m_Value);
                        DoubleMessage doubleMessage = doubleMessageBuilder.Build();
                        baseMessageBuilder.SetExtension(Proto.DoubleMessage.DoubleMessageExt, doubleMessage);
                        break;
                    case ParameterType_t.EVENT_TYPE:
                        EventMessage.Builder eventMessageBuilder = EventMessage.CreateBuilder();
                        // An EventType carries no data, so true is always sent.
                        eventMessageBuilder.SetData(true);
                        EventMessage eventMessage = eventMessageBuilder.Build();
                        baseMessageBuilder.SetExtension(Proto.EventMessage.EventMessageExt, eventMessage);
                        break;
                    case ParameterType_t.INT32VALUE_TYPE:
                        Int32Message.Builder int32MessageBuilder = Int32Message.CreateBuilder();
                        int32MessageBuilder.SetData((int)m_Value);
                        Int32Message int32Message = int32MessageBuilder.Build();
                        baseMessageBuilder.SetExtension(Proto.Int32Message.Int32MessageExt, int32Message);
                        break;
                    case ParameterType_t.LISTVALUE_TYPE:
                        ListMessage.Builder listMessageBuilder = ListMessage.CreateBuilder();
                        // Entries go out in the map's enumeration order.
                        foreach (KeyValuePair<String, object> item in (ListType)m_Value)
                        {
                            ValueData.Builder ValueDataBuilder = ValueData.CreateBuilder();
                            ValueDataBuilder.SetName(item.Key);

                            // An entry whose value is not bool, double, int or string is written
                            // with only its name, and the reader stores a plain object for it. A
                            // null entry value throws NullReferenceException on GetType.
                            switch((Type.GetTypeCode(item.Value.GetType())))
                            {
                                case TypeCode.Boolean:
                                    ValueDataBuilder.SetBoolData((bool)item.Value);
                                    break;
                                case TypeCode.Double:
                                    ValueDataBuilder.SetDoubleData((double)item.Value);
                                    break;
                                case TypeCode.Int32:
                                    ValueDataBuilder.SetInt32Data((int)item.Value);
                                    break;
                                case TypeCode.String:
                                    ValueDataBuilder.SetStringData((string)item.Value);
                                    break;
                            }//END switch

                            ValueData ValueDataMessage = ValueDataBuilder.Build();
                            listMessageBuilder.AddData(ValueDataMessage);
                        }//END foreach
                        ListMessage listMessage = listMessageBuilder.Build();
                        baseMessageBuilder.SetExtension(Proto.ListMessage.ListMessageExt, listMessage);
                        break;

                    default:
                        throw new NotImplementedException("Serialization of type is not implemented (yet). Type=" + getType().ToString());
                }
                // bytes is replaced rather than filled, so the length of the caller's array does
                // not matter.
                bytes = baseMessageBuilder.Build().ToByteArray();               
            }//END lock
        }

        public void parseFromByteArray(byte[] bytes)
        {
            lock (m_Lock)
            {
                // A fresh registry on each call. Without the six extensions registered,
                // HasExtension would be false for every extension in fillMembersFromMessage.
                ExtensionRegistry registry = ExtensionRegistry.CreateInstance();

                Proto.BoolMessage.RegisterAllExtensions(registry);
                Proto.DoubleMessage.RegisterAllExtensions(registry);
                Proto.EventMessage.RegisterAllExtensions(registry);
                Proto.Int32Message.RegisterAllExtensions(registry);
                Proto.ListMessage.RegisterAllExtensions(registry);
                Proto.StringMessage.RegisterAllExtensions(registry);

                // Malformed bytes throw here, before any member is changed.
                BaseMessage baseMessage = BaseMessage.CreateBuilder().MergeFrom(bytes, registry).Build();
                fillMembersFromMessage(ref baseMessage);
            }//END lock
        }

        /// <summary>
        /// Re-enters the lock when called from parseFromByteArray. Name and LastModifier are always
        /// overwritten; active and force only when present. The value changes only if a known
        /// extension is found, checked in the order string, bool, double, event, int32, list.
        /// </summary>
        public void fillMembersFromMessage(ref BaseMessage baseMessage)
        {
            lock (m_Lock) 
            {
                //Mandatory fields
                m_Name = baseMessage.ValueName;

                m_HasActive = baseMessage.HasActive;
                if (m_HasActive)
                {
                    m_Active = baseMessage.Active;
                }

                // Kept as received, so the id of whoever changed the value travels with it.
                m_LastModifier = baseMessage.LastModifier;

                m_HasForce = baseMessage.HasForce;
                if (m_HasForce)
                {
                    m_Force = baseMessage.Force;
                }

                //Extended message fields
                if (baseMessage.HasExtension(Proto.StringMessage.StringMessageExt))
                {
                    StringMessage stringMessage = baseMessage.GetExtension(Proto.StringMessage.StringMessageExt);
                    m_Value = stringMessage.Data;
                    m_HasDefault = stringMessage.HasDefault;
                    if (m_HasDefault)
                    {
                        m_DefaultValue = stringMessage.Default;
                    }
                }//END stringMessage
                else if (baseMessage.HasExtension(Proto.BoolMessage.BoolMessageExt))
                {
                    BoolMessage boolMessage = baseMessage.GetExtension(Proto.BoolMessage.BoolMessageExt);
                    m_Value = boolMessage.Data;
                    m_HasDefault = boolMessage.HasDefault;
                    if (m_HasDefault)
                    {
                        m_DefaultValue = boolMessage.Default;
                    }
                }//END boolMessage
                else if (baseMessage.HasExtension(Proto.DoubleMessage.DoubleMessageExt))
                {
                    DoubleMessage doubleMessage = baseMessage.GetExtension(Proto.DoubleMessage.DoubleMessageExt);
                    m_Value = doubleMessage.Data;
                    m_HasDefault = doubleMessage.HasDefault;
                    if (m_HasDefault)
                    {
                        m_DefaultValue = doubleMessage.Default;
                    }
                }//END doubleMessage
                else if (baseMessage.HasExtension(Proto.EventMessage.EventMessageExt))
                {
                    EventMessage eventMessage = baseMessage.GetExtension(Proto.EventMessage.EventMessageExt);
                    // An event only sets a new EventType; m_HasDefault and m_DefaultValue stay as
                    // they were.
                    m_Value = new EventType();
                }//END eventMessage
                else if (baseMessage.HasExtension(Proto.Int32Message.Int32MessageExt))
                {
                    Int32Message int32Message = baseMessage.GetExtension(Proto.Int32Message.Int32MessageExt);
                    m_Value = int32Message.Data;
                    m_HasDefault = int32Message.HasDefault;
                    if (m_HasDefault)
                    {
                        m_DefaultValue = int32Message.Default;
                    }
                }//END int32Message
                else if (baseMessage.HasExtension(Proto.ListMessage.ListMessageExt))
                {
                    ListMessage boolMessage = baseMessage.GetExtension(Proto.ListMessage.ListMessageExt);
                    ListType listType = new ListType();
                    Int32 elementsCount = boolMessage.DataCount;
                    // Each entry takes the first data field found in the order string, bool,
                    // double, int32. An entry with none becomes a plain object.
                    for (int i = 0; i < elementsCount; i++)
                    {
                        Object tempObj = new object();
                        ValueData tempValueData = boolMessage.GetData(i);
                        if (tempValueData.HasStringData)
                        {
                            tempObj = tempValueData.StringData;
                        }
                        else if (tempValueData.HasBoolData)
                        {
                            tempObj = tempValueData.BoolData;
                        }
                        else if (tempValueData.HasDoubleData)
                        {
                            tempObj = tempValueData.DoubleData;
                        }
                        else if (tempValueData.HasInt32Data)
                        {
                            tempObj = tempValueData.Int32Data;
                        }
                        // GetOrAdd keeps the first of duplicate names and drops later ones.
                        listType.GetOrAdd(tempValueData.Name, tempObj);
                    }//END for
                    // A new ListType replaces the old one, so references obtained earlier from
                    // getValue still point to the old map.
                    m_Value = listType;
                }//END listMessage
            }//END lock
        }


        /// <summary>
        /// Exact-type lookup; a null value throws NullReferenceException from GetType.
        /// </summary>
        public ParameterType_t getType()
        {
            ParameterType_t paramType;
            if (typeDict.TryGetValue(m_Value.GetType(), out paramType))
            {
                return paramType;
            }
            return ParameterType_t.UNKNOWN_TYPE;
        }

        /// <summary>
        /// For a list, a missing name throws KeyNotFoundException. For any non-list value it
        /// returns a fresh plain object.
        /// </summary>
        public object getCompositeValue(String name)
        {
            Object tempObj = new object();
            if (getType() == ParameterType_t.LISTVALUE_TYPE)
            {
                tempObj = ((ListType)m_Value)[name];
            }
            return tempObj;
        }

        /// <summary>
        /// Adds or replaces one entry without firing ValueChanged; call commitCompositeValues
        /// afterwards to announce all edits at once. A non-list value throws ArgumentException,
        /// with LastModifier already set to -1.
        /// </summary>
        public void setCompositeValue(String name, object compositeValue)
        {
            lock (m_Lock)
            {
                m_LastModifier = -1;
                if (getType() == ParameterType_t.LISTVALUE_TYPE)
                {
                    ((ListType)m_Value)[name] = compositeValue;
                    m_CompositeHasChanged = true;
                }
                else
                {
                    throw new ArgumentException("Can't set composite value of non-composite parameter:" + m_Name + " Comp.name:" + name);
                }//END else
            }//END lock
        }

        /// <summary>
        /// Clearing an already empty list leaves CompositeHasChanged as it was.
        /// </summary>
        public void clearCompositeValues()
        {
            lock (m_Lock)
            {
                m_LastModifier = -1;
                if (getType() == ParameterType_t.LISTVALUE_TYPE)
                {
                    if (!((ListType)m_Value).IsEmpty)
                    {
                        ((ListType)m_Value).Clear();
                        m_CompositeHasChanged = true;
                    }
                }//END if
                else
                {
                    throw new ArgumentException("Can't set composite value of non-composite parameter:" + m_Name);
                }//END else
            }//END lock
        }

        /// <summary>
        /// Example: two setCompositeValue calls followed by one commit fire ValueChanged once. A
        /// second commit with no edits in between fires nothing.
        /// </summary>
        public void commitCompositeValues()
        {
            lock (m_Lock)
            {
                if (!m_CompositeHasChanged)
                {
                    return;//nothing more to do
                }
                m_CompositeHasChanged = false;
                m_LastModifier = -1;
                triggerValueChanged();
            }//END lock
        }

        public Boolean CompositeHasChanged
        {
            get { return m_CompositeHasChanged; }
        }

        /// <summary>
        /// Public, so callers can fire the event without changing anything. Handlers run with
        /// m_Lock held: re-entry from the same thread works, while other threads calling locked
        /// members wait until the handlers return.
        /// </summary>
        public void triggerValueChanged()
        {
            lock (m_Lock)
            {
                if (ValueChanged != null)
                {
                    ValueChanged(this, EventArgs.Empty);
                }
            }//END lock
        }//END function

    }//END class Parameter
}
