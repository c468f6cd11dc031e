/*
 * Carries one bridge entry's key and string value to the NetworkClient bridge events.
 */
using System;

namespace GalbeZo
{
    public class NewBridgeParameterEventArgs : EventArgs
    {
        public string name;

        public string value;

        public NewBridgeParameterEventArgs(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
    }
}
