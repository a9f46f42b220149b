/*
 * Models a RADIUS packet: building one to send, serializing it, hiding and recovering the
 * password, and parsing replies. A new packet starts at the 20-byte header length with a random
 * authenticator, and each public AddAttribute grows that length. Send and its timeout overload
 * serialize with GetBytes, exchange one UDP datagram and hand the reply to Parse. Attributes are
 * keyed by type, so a packet holds at most one attribute per type. Every string conversion uses
 * the packet's encoding, which is UTF-8 unless SetEncoding changes it.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Net;
using System.Net.Sockets;

using System.Security.Cryptography;

namespace Obtavo.Radius.Protocol
{
    public class RadiusPacket
    {
        private int code;
        private int identifier;
        /// <summary>
        /// Total packet length in bytes, header included; GetBytes writes it into bytes 2 and 3,
        /// and AddAttribute keeps it in step with added attributes.
        /// </summary>
        private int length;
        private byte[] authenticator;
        /// <summary>
        /// One entry per attribute type; AddAttribute drops a second attribute of a type already
        /// present.
        /// </summary>
        private Dictionary<int,RadiusAttr> attributes = new Dictionary<int,RadiusAttr>();
        /// <summary>
        /// Encoding name passed to Encoding.GetEncoding for the secret, the string attributes and
        /// the password.
        /// </summary>
        private String encoding = "UTF-8";

        /// <summary>
        /// Creates an outgoing packet whose length counts only the 20-byte header and whose
        /// authenticator is 16 random bytes.
        /// </summary>
        public RadiusPacket(int code, int identifier)
        {
            this.code = code;
            this.identifier = identifier;
            this.length = 20;
            SetAuthenticator(null, null);
        }

        /// <summary>
        /// Takes the length as given; the authenticator must be exactly 16 bytes, otherwise a
        /// RadiusException is thrown.
        /// </summary>
        public RadiusPacket(int code, int identifier, int length, byte[] authenticator)
        {
            this.code = code;
            this.identifier = identifier;
            this.length = length;
            if (authenticator == null || authenticator.Length != 16)
            {
                throw new RadiusException("Invalid authenticator length.");
            }
            this.authenticator = authenticator;
        }

        /// <summary>
        /// Builds a packet from received bytes and checks sizes before reading. dataLength must be
        /// 20 to 4096. The length field must be at least 20 and no more than the bytes received or
        /// the buffer size. Bytes past the length field are ignored.
        /// </summary>
        internal static RadiusPacket Parse(byte[] data, int dataLength)
        {
            if (dataLength < 20)
            {
                throw new RadiusException("Too short RADIUS packet. Length: " + dataLength);
            }
            if (dataLength > 4096)
            {
                throw new RadiusException("Too long RADIUS packet. Length: " + dataLength);
            }
            // Bytes 4 to 19 of the header hold the authenticator.
            byte[] authenticator = new byte[16];
            for (int i = 0; i < 16; i++)
            {
                authenticator[i] = data[i + 4];
            }

            // Big-endian 16-bit length: bytes 0x00 0x2C give 44, which is a 20-byte header plus 24
            // bytes of attributes.
            int packetLength = (data[2] << 8) + data[3];
            if (packetLength < 20 || packetLength > dataLength || packetLength > data.Length)
            {
                throw new RadiusException("Illegal RADIUS packet length: " + packetLength + ". Received: " + dataLength);
            }

            RadiusPacket packet = new RadiusPacket(data[0], data[1], packetLength, authenticator);

            int attrLen = packet.length - 20;
            int attrDataPos = 20;
            // Each attribute is a type byte, then a length byte that counts those two header
            // bytes, then length minus 2 value bytes; type 1 with length 7 carries a 5-byte value.
            // The loop runs until attrDataPos reaches the packet length.
            while (attrDataPos - 20 < attrLen)
            {
                // At least two bytes must remain for the type and length header.
                if (attrDataPos + 2 > packet.length)
                {
                    throw new RadiusException("Truncated attribute header at position: " + attrDataPos);
                }
                int attrType = data[attrDataPos++];
                int length = data[attrDataPos++];
                // A length below 2 cannot cover its own header, and one running past the packet
                // length would read beyond it; either aborts the parse.
                if (length < 2 || length > 255 || attrDataPos + (length - 2) > packet.length)
                {
                    throw new RadiusException("Illegal attribute length: " + length + ". Type: " + attrType);
                }
                byte[] attrValue = new byte[length - 2];
                for (int i = 0; i < length - 2; i++)
                {
                    attrValue[i] = data[attrDataPos++];
                }
                RadiusAttr attr = new RadiusAttr(attrType, attrValue, attrValue.Length);
                // false leaves length unchanged because the header length already counts these
                // bytes; a repeated type keeps its first occurrence.
                packet.AddAttribute(attr, false);
            }
            return packet;
        }

        /// <summary>
        /// Stores the attribute unless its type is already present; in that case the call does
        /// nothing, length included.
        /// </summary>
        private void AddAttribute(RadiusAttr attribute, bool incrementSize)
        {
            if (attributes.ContainsKey(attribute.Type))
            {
                return;
            }
            attributes.Add(attribute.Type, attribute);
            if (incrementSize)
            {
                this.length += attribute.Length;
            }
        }

        /// <summary>
        /// Public adds always grow the packet length by the attribute's Length, which is the value
        /// size plus two.
        /// </summary>
        public void AddAttribute(RadiusAttr attribute)
        {
            AddAttribute(attribute, true);
        }

        /// <summary>
        /// With no request authenticator, generates a fresh random 16-byte authenticator. Otherwise
        /// computes a response authenticator: MD5 over the packet serialized with the request
        /// authenticator in place, followed by the secret bytes.
        /// </summary>
        public void SetAuthenticator(byte[] requestAuthenticator, string secret)
        {
            if (requestAuthenticator == null)
            {
                this.authenticator = new byte[16];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(authenticator);
                }
            }
            else
            {
                MD5 md5 = System.Security.Cryptography.MD5.Create();
                // The request authenticator must be in the field while GetBytes runs so the hash
                // covers it. Attributes and length must already be final, because changes made
                // later are not in the hash.
                this.authenticator = requestAuthenticator;
                byte[] bytesInPacket = GetBytes();
                byte[] secretBytes = Encoding.GetEncoding(GetEncoding()).GetBytes(secret);
                byte[] condensed = new byte[bytesInPacket.Length + secretBytes.Length];
                Array.Copy(bytesInPacket, 0, condensed, 0, bytesInPacket.Length);
                Array.Copy(secretBytes, 0, condensed, bytesInPacket.Length, secretBytes.Length);
                this.authenticator = md5.ComputeHash(condensed);
            }
        }

        /// <summary>
        /// Writes the header: code and identifier cut to one byte each, length big-endian over two
        /// bytes, then 16 authenticator bytes. Each attribute follows as type, length and value, in
        /// the dictionary's enumeration order.
        /// </summary>
        public byte[] GetBytes()
        {
            List<byte> buf = new List<byte>();
            buf.Add((byte)(this.code));
            buf.Add((byte)(this.identifier));
            buf.Add((byte)(this.length >> 8));
            buf.Add((byte)(this.length & 0xff));
            buf.AddRange(this.authenticator);
                          
            foreach (RadiusAttr attr in this.attributes.Values)
            {
                buf.Add((byte)(attr.Type));
                buf.Add((byte)(attr.Length));
                buf.AddRange(attr.Bytes());
            }
            return buf.ToArray();
        }

        /// <summary>
        /// Recovers the User-Password attribute (type 2) by decoding it with the secret and the
        /// packet's current authenticator; on a received request that is the request authenticator.
        /// </summary>
        public string GetPassword(string secret)
        {
            RadiusAttr attr = GetAttribute(2);
            if (attr == null || attr.Bytes().Length == 0)
            {
                throw new RadiusException("No password attribute in packet");
            }
            byte[] data = attr.Bytes();
            // A hidden password is made of whole 16-byte blocks; any other size is rejected.
            if (data.Length % 16 != 0)
            {
                throw new RadiusException("Illegal password length in packet");
            }
            byte[] codecResult = codec(data, Encoding.GetEncoding(GetEncoding()).GetBytes(secret), this.authenticator);
            // The password ends at the first zero byte, where SetPassword's padding begins, so a
            // password containing a zero byte is cut there. With no zero byte the whole decoded
            // value is used.
            int nullpos = codecResult.Length;
            for (int i = 0; i < codecResult.Length; i++)
            {
                if (codecResult[i] == 0)
                {
                    nullpos = i;
                    break;
                }
            }

            byte[] truncated = new byte[nullpos];
            System.Array.Copy(codecResult, truncated, nullpos);
            String password = Encoding.GetEncoding(GetEncoding()).GetString(truncated);
            
            return password;
        }

        /// <summary>
        /// Hides a password into a type 2 attribute and adds it, growing the length. The password
        /// is cut to 128 bytes and zero-padded to a multiple of 16: 20 bytes become 32, 16 stay 16,
        /// and an empty password gives an empty value. If a type 2 attribute is already present,
        /// the new one is dropped.
        /// </summary>
        public void SetPassword(byte[] password, byte[] secret, byte[] authenticator)
        {
            byte[] tmppass = null;
            if (password.Length > 128)
            {
                tmppass = new byte[128];
                Array.Copy(password, 0, tmppass, 0, 128);
            }
            else
            {
                tmppass = password;
            }

            byte[] mpass = null;
            if (tmppass.Length < 128)
            {
                if (tmppass.Length % 16 == 0)
                {
                    mpass = new byte[tmppass.Length];
                }
                else
                {
                    mpass = new byte[(tmppass.Length / 16) * 16 + 16];
                }
            }
            else
            {
                mpass = new byte[128];
            }

            System.Array.Copy(tmppass, 0, mpass, 0, tmppass.Length);
            for (int i = tmppass.Length; i < mpass.Length; i++)
            {
                mpass[i] = 0;
            }

            // Each block is chained on the previous encoded block.
            tmppass = new byte[mpass.Length];
            // codec on a single 16-byte block uses only MD5(secret + chain). Feeding each encoded
            // block back as chain therefore matches the chaining codec applies when it decodes all
            // the blocks in one call.
            byte[] chain = authenticator;
            for (int i = 0; i < mpass.Length; i += 16)
            {
                byte[] block = new byte[16];
                Array.Copy(mpass, i, block, 0, 16);
                chain = codec(block, secret, chain);
                Array.Copy(chain, 0, tmppass, i, 16);
            }

            RadiusAttr attr = new RadiusAttr(2, tmppass, tmppass.Length);
            AddAttribute(attr);
        }

        /// <summary>
        /// RADIUS password hiding: block 1 is XORed with MD5(secret+authenticator), and each later
        /// block with MD5(secret + previous 16 bytes of the input), so it decodes whole; SetPassword
        /// encodes block by block.
        /// </summary>
        public static byte[] codec(byte[] data, byte[] secret, byte[] authenticator)
        {
            // The first digest covers the secret bytes followed by the authenticator bytes.
            byte[] condensed = new byte[secret.Length + authenticator.Length];
            Array.Copy(secret, condensed, secret.Length);
            Array.Copy(authenticator, 0, condensed, secret.Length, authenticator.Length);

            MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] digest = md5.ComputeHash(condensed);
            md5.Clear();

            byte[] enc = new byte[data.Length];

            int datapos = 0;
            while (datapos < data.Length)
            {
                // Positions 0 to 15 are XORed one byte at a time with the first digest. Later data
                // is read in whole 16-byte blocks, so its length must be a multiple of 16.
                if (datapos < 16)
                {
                    enc[datapos] = (byte)(digest[datapos] ^ data[datapos]);
                    datapos++;
                }
                else
                {
                    md5 = System.Security.Cryptography.MD5.Create();
                    byte[] condensed2 = new byte[secret.Length + 16];
                    Array.Copy(secret, condensed2, secret.Length);
                    // Chains on the input block, the ciphertext when decoding.
                    Array.Copy(data, datapos - 16, condensed2, secret.Length, 16);
                    
                    digest = md5.ComputeHash(condensed2);
                    md5.Clear();
                    
                    for (int j = 0; j < 16; j++)
                    {
                        enc[datapos + j] = (byte)(digest[j] ^ data[datapos + j]);
                    }
                    datapos += 16;
                }
            }
            return enc;
        }

        /// <summary>
        /// Summarizes the header and each attribute's type and length, without values. For example,
        /// code 2, identifier 7 and attributes of lengths 7 and 11 give "RADIUS(2, 7, 38) Attr(1,
        /// 7) Attr(18, 11)".
        /// </summary>
        public override String ToString()
        {
            StringBuilder result = new StringBuilder();
            result.Append("RADIUS(");
            result.Append(this.code);
            result.Append(", ");
            result.Append(this.identifier);
            result.Append(", ");
            result.Append(this.length);
            result.Append(")");
            foreach (RadiusAttr attr in this.attributes.Values)
            {
                result.Append(" Attr(");
                result.Append(attr.Type);
                result.Append(", ");
                result.Append(attr.Length);
                result.Append(")");
            }
            return result.ToString();
        }

        /// <summary>
        /// Returns null when no attribute of that type is present.
        /// </summary>
        internal RadiusAttr GetAttribute(int type)
        {
            RadiusAttr attr;
            this.attributes.TryGetValue(type, out attr);
            return attr;
        }

        public int GetCode()
        {
            return this.code;
        }

        internal byte[] GetAuthenticator()
        {
            return this.authenticator;
        }

        public int GetIdentifier()
        {
            return this.identifier;
        }

        /// <summary>
        /// Decodes the attribute value with the packet's encoding; returns null when the attribute
        /// is absent.
        /// </summary>
        internal String GetStringAttribute(int type)
        {
            RadiusAttr attr = GetAttribute(type);
            if (attr != null)
            {
                return Encoding.GetEncoding(GetEncoding()).GetString(attr.Bytes());
            }
            return null;
        }

        /// <summary>
        /// Type 24 is the RADIUS State attribute; the getters below read 18, Reply-Message, and 1,
        /// User-Name.
        /// </summary>
        public String GetState()
        {
            return GetStringAttribute(24);
        }

        public String GetReplyMessage()
        {
            return GetStringAttribute(18);
        }

        public String GetUsername()
        {
            return GetStringAttribute(1);
        }

        /// <summary>
        /// Sends the packet over IPv4 UDP and blocks in ReceiveFrom with no time limit until one
        /// datagram arrives, which Parse then checks. radiusHost must be an IP address literal for
        /// IPAddress.Parse. Any failure other than a RadiusException is wrapped in one.
        /// </summary>
        internal RadiusPacket Send(string radiusHost, int radiusPort)
        {
            Socket s = null;
            try
            {
                byte[] bytes = GetBytes();
                s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp );
                IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(radiusHost), radiusPort);
                
                s.SendTo(bytes, endPoint);
                EndPoint sourceEP = new IPEndPoint(IPAddress.Any, 0);
                // 4096 matches the largest packet Parse accepts.
                byte[] buffer = new byte[4096];
                int length = s.ReceiveFrom(buffer, ref sourceEP);
                s.Close();

                return RadiusPacket.Parse(buffer, length);
            }
            catch (Exception e)
            {
                if (e is RadiusException)
                {
                    throw e;
                }
                else
                {
                    throw new RadiusException("RADIUS communication error.", e);
                }
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
        }

        /// <summary>
        /// Same exchange with timeout given in seconds and applied to both the send wait and the
        /// receive wait.
        /// </summary>
        internal RadiusPacket Send(string radiusHost, int radiusPort, int timeout)
        {
            Socket s = null;
            try
            {
                byte[] bytes = GetBytes();
                s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(radiusHost), radiusPort);
                DateTime start = DateTime.Now;
                // Poll takes microseconds, hence the factor of 1000000; if the socket is not
                // writable in time, SocketException is thrown and surfaces as "RADIUS
                // communication error.".
                if (s.Poll(timeout * 1000000, SelectMode.SelectWrite))
                {
                    s.SendTo(bytes, endPoint);
                }
                else
                {
                    throw new System.Net.Sockets.SocketException();
                }
                DateTime end = DateTime.Now;
                TimeSpan span = end - start;
                // The time spent waiting to send is subtracted in whole seconds, leaving at least
                // 3 for the reply. Timeout 10 after a 2-second send wait leaves 8; after 9 seconds
                // it becomes 3.
                timeout -= (int)span.TotalSeconds;
                if (timeout < 3)
                {
                    timeout = 3;
                }
                EndPoint sourceEP = new IPEndPoint(IPAddress.Any, 0);
                byte[] buffer = new byte[4096];
                int length = 0;
                if (s.Poll(timeout * 1000000, SelectMode.SelectRead))
                {
                    length = s.ReceiveFrom(buffer, ref sourceEP);
                }
                else
                {
                    throw new System.Net.Sockets.SocketException();
                }

                s.Close();

                return RadiusPacket.Parse(buffer, length);
            }
            catch (Exception e)
            {
                if (e is RadiusException)
                {
                    throw e;
                }
                else
                {
                    throw new RadiusException("RADIUS communication error.", e);
                }
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
        }

        internal String GetEncoding()
        {
            return encoding;
        }

        /// <summary>
        /// Affects only later calls to SetAuthenticator, GetPassword and the string getters.
        /// </summary>
        internal void SetEncoding(String encoding)
        {
            this.encoding = encoding;
        }
    }
}
