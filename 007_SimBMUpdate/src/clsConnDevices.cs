/*
 * Keeps the status records of connected devices in a Visual Basic Collection keyed by each
 * record's Device value written as text, so it can store at most one record per device. Lookups by
 * position are 1-based. Add and Remove report failure as false instead of throwing. Callers can
 * enumerate the records or take the underlying collection directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace SimBMUpdate
{
    class clsConnDevices : IEnumerable
    {
        /// <summary>
        /// Holds the T_DEV_STATUS records in insertion order. The string key lets Remove find a
        /// record by device rather than by position.
        /// </summary>
        private Collection mcolConnDevices;


        // Initialize the collection:
        private void Class_Initialize()
        {
            // Called from the constructor, so the collection exists before any other member runs.
            mcolConnDevices = new Collection();
        }

        public clsConnDevices() : base()
        {
            Class_Initialize();
        }


        // Destroy it finally:
        private void Class_Terminate()
        {
            mcolConnDevices = null;
        }


        /// <summary>
        /// Positions run from 1 to Count, as in the Collection itself. An idx of 0, a negative idx
        /// or one past Count gives null instead of an exception, and idx is not changed.
        /// </summary>
        public T_DEV_STATUS Item(ref short idx)
        {
            if (idx > 0 & idx <= mcolConnDevices.Count)
            {
                return (T_DEV_STATUS)mcolConnDevices[idx];
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// A duplicate Device key throws inside the try block, and the exception is swallowed. The
        /// return value is true when the device was added.
        /// </summary>
        public bool Add(ref T_DEV_STATUS DeviceStat)
        {
            Information.Err().Clear();
            bool returnValue = default;
            try
            {
                // The key is the enum cast to int and then to text, so a device whose value is 3
                // is stored under "3".
                mcolConnDevices.Add(DeviceStat, Conversions.ToString((int)DeviceStat.Device));
                returnValue = true;
            }
            catch (Exception ex)
            {
                Information.Err().Clear();
                returnValue = false;
                Information.Err().Clear();
            }

            return returnValue;
        }


        /// <summary>
        /// Looks the record up by the same key that Add used, so any record with the same Device
        /// value removes the stored one. An unknown key makes the Collection throw, and the catch
        /// turns that into false.
        /// </summary>
        public bool Remove(ref T_DEV_STATUS DeviceStat)
        {
            Information.Err().Clear();
            bool returnValue = default;
            try
            {
                mcolConnDevices.Remove(Conversions.ToString((int)DeviceStat.Device));
                returnValue = true;
            }
            catch (Exception ex)
            {
                Information.Err().Clear();
                returnValue = false;
                Information.Err().Clear();
            }

            return returnValue;
        }


        public short Count()
        {
            // The checked cast throws OverflowException if the collection ever holds more than
            // 32767 records.
            return checked((short)mcolConnDevices.Count);
        }


        public void Clear()
        {
            // delete all elements in the collection:
            mcolConnDevices.Clear();
        }

        /// <summary>
        /// Returns the field itself, so a caller that adds or removes through the result changes
        /// this object's contents too.
        /// </summary>
        public object GetAllStatus()
        {
            return mcolConnDevices;
        }



        public IEnumerator GetEnumerator()
        {
            return mcolConnDevices.GetEnumerator();
        }

    }
}
