/*
 * Models a quantity as a value plus a unit, where a unit is an array of elements, each with a unit
 * type, an SI prefix and an exponent. Metres per second would be two elements: m with exponent 1
 * and s with exponent -1. UnitElement's copy constructor copies its three fields. The copy
 * constructors of Unit and UnitValue share the referenced array or Unit instead of duplicating it.
 */
using System;

namespace NetCommonLib
{
    [Serializable]
    public class UnitElement
    {
        // Actual unit, e.g. litre, meter, etc.
        public NetCommonLib.UnitTypeEnum unitType;

        // The SI prefix. E.g. giga or micro.
        public UnitPrefix prefix;

        // The unit exponent. E.g. l^2 or m/s (exponent = -1).
        public int exponent;

        public UnitElement(UnitElement rhs)
        {
            this.unitType = rhs.unitType;
            this.prefix = rhs.prefix;
            this.exponent = rhs.exponent;
        }

        public UnitElement(UnitTypeEnum unitType_, UnitPrefix prefix_, int exponent_)
        {
            this.unitType = unitType_;
            this.prefix = prefix_;
            this.exponent = exponent_;
        }

        public UnitElement()
        {
            this.unitType = UnitTypeEnum.UNIT_NUMBER_OF;
            this.prefix = UnitPrefix.NONE;
            this.exponent = 1;
        }
    }

    [Serializable]
    public class Unit
    {
        public UnitElement[] elements;

        public Unit(Unit rhs)
        {
            // Only the array reference is copied, so both Unit objects see later changes to the
            // elements.
            elements = rhs.elements;
        }

        public Unit(UnitElement ue)
        {
            elements = new UnitElement[1];
            elements[0] = ue;
        }

        /// <summary>
        /// A default Unit holds one default element rather than an empty array.
        /// </summary>
        public Unit()
        {
            elements = new UnitElement[1];
            elements[0] = new UnitElement();
        }
    }

    [Serializable]
    public class UnitValue
    {
        public double value;
        public Unit unit;

        public UnitValue(double value_, Unit unit_)
        {
            this.value = value_;
            this.unit = unit_;
        }

        public UnitValue(UnitValue rhs)
        {
            this.value = rhs.value;
            // The Unit object is shared with rhs, so changing its elements later affects both
            // values.
            this.unit = rhs.unit;
        }

        public UnitValue()
        {
            this.value = 0.0;
            this.unit = new Unit();
        }
    }
}
