/*
 * Registry of ParameterControllers by name, backed by a concurrent dictionary. Three well-known
 * controllers are created on first request, each seeded with a MessageTypes parameter that
 * NetworkServer reads to choose the channel for sends. Later calls return the stored instance and
 * ignore the NetworkBase passed in. Other controllers are added explicitly and looked up by name.
 */
using System;
using System.Collections.Concurrent;

namespace GalbeZo
{
    public class ParameterControllerList
    {
        private ConcurrentDictionary<String, ParameterController> m_ParameterControllerList;
        private const String m_MainValueParameterControllerName = "MainValueController";
        private const String m_MainNetworkParameterControllerName = "MainNetworkController";
        private const String m_BridgeParameterControllerName = "BridgeController";


        public ParameterControllerList()
        {
            m_ParameterControllerList = new ConcurrentDictionary<String, ParameterController>();
        }

        /// <summary>
        /// Throws ArgumentException for a name already present, including the three built-in names
        /// once they exist.
        /// </summary>
        public ParameterController addParameterController(String a_Name, ParameterController a_ParameterController)
        {
            if (m_ParameterControllerList.ContainsKey(a_Name))
            {
                throw new ArgumentException("ParameterController already is added:" + a_Name, "a_Name");
            }

            m_ParameterControllerList[a_Name] = a_ParameterController;
            return a_ParameterController;
        }

        /// <summary>
        /// Seeds MessageTypes with 1 (VALUE_MESSAGE) as an int, which NetworkServer casts back to
        /// NetworkMessageType_t.
        /// </summary>
        public ParameterController getMainValueController(NetworkBase networkBase)
        {
            ParameterController ret;
            if (!m_ParameterControllerList.TryGetValue(m_MainValueParameterControllerName, out ret))
            {
                ret = new ParameterController(networkBase);
                m_ParameterControllerList[m_MainValueParameterControllerName] = ret;
                ret.Add(new Parameter("MessageTypes", (int) NetworkMessageType_t.VALUE_MESSAGE));
            }
            return ret;
        }

        /// <summary>
        /// Seeds MessageTypes with 0 (NETWORK_MESSAGE), so sends from this controller use the
        /// network channel.
        /// </summary>
        public ParameterController getMainNetworkController(NetworkBase networkBase)
        {
            ParameterController ret;
            if (!m_ParameterControllerList.TryGetValue(m_MainNetworkParameterControllerName, out ret))
            {
                ret = new ParameterController(networkBase);
                m_ParameterControllerList[m_MainNetworkParameterControllerName] = ret;
                ret.Add(new Parameter("MessageTypes", (int)NetworkMessageType_t.NETWORK_MESSAGE));
            }
            return ret;
        }

        /// <summary>
        /// Uses the value channel like the main value controller, but is a separate instance stored
        /// under its own name.
        /// </summary>
        public ParameterController getBridgeController(NetworkBase networkBase)
        {
            ParameterController ret;
            if (!m_ParameterControllerList.TryGetValue(m_BridgeParameterControllerName, out ret))
            {
                ret = new ParameterController(networkBase);
                m_ParameterControllerList[m_BridgeParameterControllerName] = ret;
                ret.Add(new Parameter("MessageTypes", (int)NetworkMessageType_t.VALUE_MESSAGE));
            }
            return ret;
        }

        /// <summary>
        /// Returns null instead of throwing for an unknown name.
        /// </summary>
        public ParameterController getParameterController(String a_Name)
        {
            ParameterController tmpController;

            if (!m_ParameterControllerList.TryGetValue(a_Name, out tmpController))
            {
                return null;
            }

            return tmpController;
        }
    }//END class
}
