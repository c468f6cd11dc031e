/*
 * Keeps a name-keyed set of Parameters and reports their changes. Each stored parameter's
 * ValueChanged feeds ParameterChanged, which records the parameter in a changed list and raises
 * ValuesChanged. Local additions go through Add and network values through ReceivedParameter; both
 * update an existing instance in place, so references held elsewhere stay current. Manual
 * receivers registered with RegistrerManualreceiver keep the changed list from being cleared until
 * each of them has called GetChangedParameterListManual.
 */
using System;
using System.Collections.Concurrent;

namespace GalbeZo
{
    public class ParameterController
    {
        ConcurrentDictionary<string, Parameter> m_ParameterList;
        ConcurrentDictionary<string, Parameter> m_ChangedParameterList;
        NetworkBase m_networkObject;
        int m_NumReadsLeft;
        int m_NumManualReceivers;

        private Object m_Lock = new Object();

        public event ValuesChangedHandler ValuesChanged;

        public delegate void ValuesChangedHandler(object sender, EventArgs e);

        public ParameterController(NetworkBase networkObject)
        {
            m_networkObject = networkObject;
            m_ParameterList = new ConcurrentDictionary<string, Parameter>();
            m_ChangedParameterList = new ConcurrentDictionary<string, Parameter>();
            m_NumManualReceivers = 0;
            m_NumReadsLeft = 0;
        }

        /// <summary>
        /// If the name is already present, the type must match or ArgumentException is thrown; the
        /// value is copied into the stored instance, which is returned. A new parameter is stored
        /// and immediately triggers a change.
        /// </summary>
        public Parameter Add(Parameter a_Parameter)
        {
            Parameter par;
            // Hvis parameteren inneholder samme navn, ta vare paa denne og oppdater verdien om den er endret
            if (m_ParameterList.TryGetValue(a_Parameter.Name, out par))
            {
                if (a_Parameter.getType() != par.getType())
                {
                    throw new ArgumentException("Type mismatch when trying to add parameter with an already used name. Name=" + a_Parameter.Name);
                }
                par.Copy(a_Parameter);
                a_Parameter = par;
            }
            else
            {
                // Lag ny entry
                a_Parameter.ValueChanged += new Parameter.ValueChangedHandler(a_Parameter_ValueChanged);
                m_ParameterList[a_Parameter.Name] = a_Parameter;
                a_Parameter.triggerValueChanged();
            }

            return a_Parameter;

        }

        private void a_Parameter_ValueChanged(object sender, EventArgs e)
        {
            ParameterChanged((Parameter)sender);
        }

        public ConcurrentDictionary<string, Parameter> GetChangedParameterListManual()
        {
            // The counter is not locked and not bounded here; ParameterChanged's <= 0 test also
            // covers counts below zero.
            m_NumReadsLeft--;
            return GetChangedParameterList();
        }

        /// <summary>
        /// Returns the live dictionary, which later changes may clear or extend.
        /// </summary>
        public ConcurrentDictionary<string, Parameter> GetChangedParameterList()
        {
            return m_ChangedParameterList;
        }

        public ConcurrentDictionary<string, Parameter> GetAllParameters()
        {
            return m_ParameterList;
        }

        /// <summary>
        /// Follows the same rules as Add, but returns the argument even when an existing instance
        /// was updated.
        /// </summary>
        public Parameter ReceivedParameter(Parameter parameter)
        {
            // Hvis parameteren inneholder samme navn, ta vare paa denne og oppdater verdien om den er endret
            Parameter par;
            if (m_ParameterList.TryGetValue(parameter.Name, out par))
            {
                if (parameter.getType() != par.getType())
                {
                    throw new ArgumentException("Type mismatch when trying to add parameter with an already used name. Name=" + parameter.Name);
                }
                par.Copy(parameter);
            }
            else
            {
                // Lag ny entry
                parameter.ValueChanged += new Parameter.ValueChangedHandler(a_Parameter_ValueChanged);
                m_ParameterList[parameter.Name] = parameter;

                parameter.triggerValueChanged(); 
            }

            return parameter;
        }
        /// <summary>
        /// Retrieves the object reference to the network controller
        /// </summary>
        public NetworkBase NetworkObject
        {
            get { return m_networkObject; }
        }

        /// <summary>
        /// Example with two manual receivers: change A clears the list and leaves {A}, with the
        /// counter at 2. Change B before any read keeps {A, B}. After both receivers read, the
        /// counter is 0, and change C starts a fresh {C}. With no manual receivers the list holds
        /// only the latest change. ValuesChanged is raised inside the lock, so handlers run while
        /// it is held.
        /// </summary>
        private void ParameterChanged(Parameter a_Parameter)
        {
            lock (m_Lock)
            {
                if (m_NumReadsLeft <= 0)
                    m_ChangedParameterList.Clear();

                // TryAdd keeps the first entry for a name until the list is cleared.
                m_ChangedParameterList.TryAdd(a_Parameter.Name, a_Parameter);

                m_NumReadsLeft = m_NumManualReceivers;

                if (ValuesChanged != null)
                    ValuesChanged(this, EventArgs.Empty);
            }
        }

        public void RegistrerManualreceiver()
        {
            m_NumManualReceivers++;
        }

        public void UnregistrerManualReceiver()
        {
            if (m_NumManualReceivers > 0)
            {
                m_NumManualReceivers--;
            }
        }

        public Parameter getParameterReference(string name)
        {

            // Throws KeyNotFoundException for an unknown name; testIfParameterExists can check
            // first.
            return (Parameter)m_ParameterList[name];
        }

        public Boolean testIfParameterExists(String name)
        {
            return m_ParameterList.ContainsKey(name);
        }

    }
}
