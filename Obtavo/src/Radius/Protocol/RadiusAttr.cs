/*
 * Holds one RADIUS attribute: its type, its value bytes and its wire length, which also counts the
 * two header bytes.
 */
using System;
using System.Text;

namespace Obtavo.Radius.Protocol
{
    public class RadiusAttr
    {
        private int type;
        private int length;
        private byte[] bytes;

        public RadiusAttr(int attributeType, string attributeValue,String encoding) : 
            this(attributeType, Encoding.GetEncoding(encoding).GetBytes(attributeValue))
        {
        }

        public RadiusAttr(int attributeType, byte[] attributeValue)
            : this(attributeType, attributeValue, attributeValue.Length)
        {
        }

        public RadiusAttr(int attributeType, byte[] attributeValue, int attributeLength)
        {
            this.type = attributeType;
            // Length includes the type and length bytes, so a 5-byte value gives 7; checked raises
            // OverflowException at int.MaxValue.
            this.length = checked(attributeLength + 2);
            // Keeps the caller's array itself, and Bytes returns that same array.
            this.bytes = attributeValue;
        }

        public int Type
        {
            get { return this.type; }
        }

        public int Length
        {
            get { return this.length; }
        }

        public byte[] Bytes()
        {
            return this.bytes;
        }
    }
}
