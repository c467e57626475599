/*
 * Wraps one typed argument value with its XpiType and Direction. Reads are open, but each typed
 * setter first rejects a value whose kind differs from xpiType and then passes it to setValue,
 * which refuses to change an In argument. Only Out and In_Out properties of the matching type can
 * therefore be updated.
 */
using TorriMex.Integration.Sdk.Common;
using System;

namespace TorriMex.Integration.Sdk
{
    public class UserProperty
    {

        private XpiType xpiType;
        private Direction direction;
        private object value;



        /// <summary>
        /// Leaves xpiType as Alpha and direction as In, the first enum members, so setAlpha on such
        /// an object passes the type check and then throws in setValue.
        /// </summary>
        public UserProperty()
        {
        }
        public UserProperty(XpiType type, Direction direction, object value)
        {

            this.direction = direction;
            this.xpiType = type;
            this.value = value;

        }

        /// <summary>
        /// Chosen over the object overload for byte array arguments, and the stored result is the
        /// same.
        /// </summary>
        public UserProperty(XpiType type, Direction direction, byte[] value)
        {

            this.direction = direction;
            this.xpiType = type;
            this.value = value;
        }

        // getters

        public XpiType getXpiType()
        {
            return xpiType;
        }
        public Direction getDirection()
        {
            return direction;
        }
        public object getValue()
        {
            return value;
        }

        // Setters

        //this method should remain private.
        private void setValue(object value)
        {
            // Every typed setter routes through here, so this direction check applies to all of
            // them.
            if (this.direction == Direction.In)
            {
                throw new Exception("unable to update in argument.");
            }
            this.value = value;
        }
        /// <summary>
        /// On a Numeric property this throws the type message even when its direction is In,
        /// because the type check runs before setValue.
        /// </summary>
        public void setAlpha(string value)
        {
            if (this.xpiType != XpiType.Alpha)
            {
                throw new Exception("unable update string value into " + this.xpiType + " object type.");
            }
            setValue(value);
        }

        public void setNumeric(double value)
        {
            if (this.xpiType != XpiType.Numeric)
            {
                throw new Exception("unable update numeric value into " + this.xpiType + " object type.");
            }
            setValue(value);
        }
        public void setDate(DateTime value)
        {
            if (this.xpiType != XpiType.Date)
            {
                throw new Exception("unable update date value into " + this.xpiType + " object type.");
            }
            setValue(value);
        }
        public void setTime(string value)
        {
            if (this.xpiType != XpiType.Time)
            {
                throw new Exception("unable update time value into " + this.xpiType + " object type.");
            }
            setValue(value);
        }
        public void setLogical(bool value)
        {
            if (this.xpiType != XpiType.Logical)
            {
                throw new Exception("unable update boolean value into " + this.xpiType + " object type.");
            }
            setValue(value);
        }
        public void setBlob(byte[] value)
        {
            if (this.xpiType != XpiType.Blob)
            {
                throw new Exception("unable update blob value into " + this.xpiType + " object type.");
            }
            setValue(value);
        }
    }


}
