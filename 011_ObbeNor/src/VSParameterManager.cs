/*
 * Keeps a local mirror of the simulator's VS parameters and sends writes and events to the
 * simulator through bridge parameters on a network client. Incoming callbacks update the mirror
 * through the string indexer, which parses the name into VSParameterEnum. Each store raises
 * ParameterChanged, and connection callbacks update Status, which raises StatusChanged. Outgoing
 * calls turn values into strings and write them to the bridge controller's parameters. Register
 * must be called before value changes will arrive from the simulator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GalbeZo;

namespace ObbeNor
{
    /// <summary>
    /// Handle the VSParameters that we need to communicate over the network connection with the simulator
    /// </summary>
    class VSParameterManager
    {
        private VSConnectionStatus status;
        /// <summary>
        /// The setter raises StatusChanged only when the value really changes, so a repeated
        /// connect or disconnect callback is ignored.
        /// </summary>
        public VSConnectionStatus Status
        {
            get
            {
                return status;
            }
            set
            {
                if (status == value)
                {
                    return;
                }

                status = value;
                if (StatusChanged != null)
                {
                    StatusChanged(this, status);
                }
            }
        }
        public event Action<Object, VSConnectionStatus> StatusChanged;

        private NetworkClient vsClient;

        private ParameterControllerList parameterControllerList;

        /// <summary>
        /// Holds an entry for every enum value from the start. A parameter that has not been
        /// received yet has the value null.
        /// </summary>
        private Dictionary<VSParameterEnum, object> parameters;

        public event Action<Object, VSParameterEnum, Object> ParameterChanged;

        public VSParameterManager(NetworkClient vsClient, ParameterControllerList parameterController)
        {
            this.vsClient = vsClient;
            this.parameterControllerList = parameterController;
            this.parameters = new Dictionary<VSParameterEnum, object>();

            // Add entry for all the parameters to avoid missing lookups later
            foreach (var item in Enum.GetValues(typeof(VSParameterEnum)))
            {
                // Pre-filling means Contains is true for every enum value unless Remove was
                // called.
                this.parameters.Add((VSParameterEnum)item, null);
            }
        }

        public bool Contains(VSParameterEnum param)
        {
            return this.parameters.ContainsKey(param);
        }

        /// <summary>
        /// After removal the getter still returns null, and the next set adds the entry back.
        /// </summary>
        public void Remove(VSParameterEnum param)
        {
            this.parameters.Remove(param);
        }

        public void SetOnServer(VSParameterEnum parEnum, string val)
        {
            Log.Info("SetOnServer: {0} {1}", parEnum.ToString(), val);
            SendBridgeVS2Parameter(parEnum.ToString(), val);
        }
        public void SetOnServer(VSParameterEnum parEnum, bool val)
        {
            Log.Info("SetOnServer: {0} {1}", parEnum.ToString(), val);
            // Booleans are sent as the strings True and False. The other overloads send the plain
            // string or int.ToString.
            SendBridgeVS2Parameter(parEnum.ToString(), val ? "True" : "False");
        }
        public void SetOnServer(VSParameterEnum parEnum, int val)
        {
            Log.Info("SetOnServer: {0} {1}", parEnum.ToString(), val);
            SendBridgeVS2Parameter(parEnum.ToString(), val.ToString());
        }

        public void EmitEventToServer(VSParameterEnum parEnum)
        {
            Log.Info("EmitEventToServer: {0}", parEnum.ToString());
            EmitBridgeVS2Event(parEnum.ToString());
        }

        // This is a write event
        private void SendBridgeVS2Parameter(string name, string value)
        {
            // Clearing before setting means the commit sends only this one name and value pair,
            // not pairs left from earlier calls.
            var parametVSParameterEnumers = this.parameterControllerList.getBridgeController(vsClient);
            Parameter cmdParameter = parametVSParameterEnumers.getParameterReference("BridgeVS2ParameterToManikin");
            cmdParameter.clearCompositeValues();
            cmdParameter.setCompositeValue(name, value);
            cmdParameter.commitCompositeValues();
        }

        private void EmitBridgeVS2Event(string name)
        {
            var parametVSParameterEnumers = this.parameterControllerList.getBridgeController(vsClient);
            Parameter upgradeEvent = parametVSParameterEnumers.getParameterReference("BridgeVS2EventToManikin");
            // The event name is written to the bridge event parameter instead of a value.
            upgradeEvent.setValue(name, true);
        }

        /// <summary>
        /// Get or set the parameter value with this index
        /// This will also trigger an event after the value is set
        /// </summary>
        /// <param name="parEnum"></param>
        /// <returns></returns>
        public object this[VSParameterEnum parEnum]
        {
            get
            {
                object val;
                // A missing key gives null, the same as a parameter that was never received.
                if (this.parameters.TryGetValue(parEnum, out val))
                {
                    return val;
                }
                
                return null;
            }
            set
            {
                // Adds or overwrites the entry, and raises ParameterChanged even when the value
                // has not changed.
                this.parameters[parEnum] = value;
                if (ParameterChanged != null)
                {
                    ParameterChanged(this, parEnum, value);
                }
            }
        }

        /// <summary>
        /// Get or set the parameter value with this index.
        /// The parameter will be parsed as a VSParameterEnum
        /// This will also trigger an event after the value is set
        /// </summary>
        /// <param name="parString"></param>
        /// <returns></returns>
        public object this[string parString]
        {
            get
            {
                VSParameterEnum parEnum;
                // Enum.TryParse is case-sensitive here and also accepts numeric strings. Unknown
                // names return null.
                if (Enum.TryParse<VSParameterEnum>(parString, out parEnum))
                {
                    return this[parEnum];
                }
                
                return null;
            }
            set
            {
                VSParameterEnum pPAr;
                if(!Enum.TryParse<VSParameterEnum>(parString, out pPAr))
                {
                    // Unknown names are logged and dropped, so no event is raised for them.
                    Log.Info("Unable to parse parameter '{0}'", parString);
                    return;
                }
                
                this[pPAr] = value;
            }
        }

        /// <summary>
        /// Register parameters for transfer
        /// This has to be done before it will work
        /// </summary>
        /// <param name="parameters"></param>
        public void Register(VSParameterEnum[] parameters)
        {
            // Builds a comma-separated list of names. For example, values A=5, B=1200 and C=7
            // produce "A,C".
            string paramsString = "";
            foreach (var item in parameters)
            {
                // Only register real parameters. Actions doesn't need to be watched
                if ((int)item < 1000)
                {
                    paramsString += (paramsString == "" ? "" : ",") + item.ToString();
                }
            }

            // If every value is filtered out, an empty list is sent.
            SetupVariableWatch(paramsString);
        }

        private void SetupVariableWatch(string variableWatches)
        {
            var parameterControllers = this.parameterControllerList.getBridgeController(vsClient);
            Parameter parameterReference = parameterControllers.getParameterReference("BridgeVS2ParameterWatches");
            // The empty string is written before the list. Keep this order so the list is the last
            // value written.
            parameterReference.setValue("", false);
            parameterReference.setValue(variableWatches, false);
        }

        public void connectionEstablishedOut()
        {
            Log.Info("connectionEstablishedOut()");

            Status = VSConnectionStatus.Connected;
        }

        public void disconnectedOut()
        {
            Log.Info("disconnectedOut()");

            Status = VSConnectionStatus.Disconnected;
        }

        public void parameterChangedOutBool(string p_a_paramName, bool p_a_newValue)
        {
            Log.Info("parameterChangedOutBool() : {0} - {1}", p_a_paramName, p_a_newValue);
            // All typed callbacks go through the string indexer, so the name parsing and event
            // rules above apply to each of them.
            this[p_a_paramName] = p_a_newValue;
        }

        public void parameterChangedOutEvent(string p_a_paramName)
        {
            Log.Info("parameterChangedOutEvent() : {0}", p_a_paramName);
            // Events have no value, so the marker string "Event" is stored. ParameterChanged then
            // fires for each occurrence.
            this[p_a_paramName] = "Event";
        }

        public void parameterChangedOutInt(string p_a_paramName, int p_a_newValue)
        {
            Log.Info("parameterChangedOutInt() : {0} - {1}", p_a_paramName, p_a_newValue);
            this[p_a_paramName] = p_a_newValue;
        }

        public void parameterChangedOutStr(string p_a_paramName, string p_a_newValue)
        {
            Log.Info("parameterChangedOutStr() : {0} - {1}", p_a_paramName, p_a_newValue);
            this[p_a_paramName] = p_a_newValue;
        }

        public string ToText()
        {
            StringBuilder builder = new StringBuilder();
            foreach (var item in this.parameters)
            {
                // Each line holds the name left-aligned and padded to 36 characters, then the
                // value in single quotes. A null value shows as ''.
                builder.Append(String.Format("{0,-36} '{1}'\n", item.Key, item.Value));
            }
            
            return builder.ToString();
        }

        public void DisconnectEvents()
        {
            // Removes every subscriber, not only the caller's own handlers.
            StatusChanged = null;

            ParameterChanged = null;
        }
    }
}
