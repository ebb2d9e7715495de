/*
 * Decodes fixed 64-byte binary reports into typed message objects, one AdsbMessage subclass per
 * kind, each passing its MessageType to the base constructor. Every Decode follows the same path:
 * it rejects any length other than 64, reads the buffer little-endian, skips the first three
 * bytes, and reads fields in wire order into the instance's own fields. Decode fills and returns
 * the object it is called on, or logs and returns null when the length is wrong or a read throws.
 * A reused instance keeps earlier values in any field that a later failed decode did not reach.
 */
using System;
using Java.Nio;

namespace SydeRo
{
    // Used for location and speed
    public class PlaneMessage : AdsbMessage
    {
        public string ident;
        public int icao;
        public long dataAge;
        public float latitude;
        public float longitude;
        public float gpsaltitude;
        public float baroaltitude;
        public float velocityEast;
        public float velocityNorth;
        public float velocityUp;
        public int positionValid;
        public int velocityValid;
        public int barometricValid;

        public PlaneMessage() : base(MessageType.PLANEREPORT)
        {
        }

        public override AdsbMessage Decode(byte[] msgBytes)
        {
            try
            {
                // Exactly 64 bytes are required, though the fields read here end at offset 49 and
                // the rest is not examined.
                if (msgBytes.Length != 64)
                {
                    Utils.Log("Plane message is wrong length", "info");
                    return null;
                }

                ByteBuffer bf = ByteBuffer.Wrap(msgBytes);
                bf.Order(ByteOrder.LittleEndian);

                // Bytes 0 to 2 are skipped without any check, so icao starts at offset 3.
                bf.Get();
                bf.Get();
                bf.Get();

                icao = bf.Int;
                // Read as signed 32 bits, then masked into a long so it counts as unsigned: raw
                // bytes FF FF FF FF read as -1 and mask to 4294967295.
                dataAge = bf.Int & 0xFFFFFFFFL;
                latitude = bf.Float;
                longitude = bf.Float;
                gpsaltitude = bf.Float;
                baroaltitude = bf.Float;
                velocityEast = bf.Float;
                velocityNorth = bf.Float;
                velocityUp = bf.Float;
                // Offsets 39 to 46 hold eight ident bytes; the string keeps every byte, padding
                // included, decoded with the runtime's default encoding.
                byte[] ident = new byte[8];
                bf.Get(ident);
                this.ident = System.Text.Encoding.Default.GetString(ident);

                // Flags at offsets 47 to 49 come in the order position, barometric, velocity,
                // which is not the field order; the mask turns the signed byte from Get into 0 to
                // 255.
                positionValid = bf.Get() & 0xFF;
                barometricValid = bf.Get() & 0xFF;
                velocityValid = bf.Get() & 0xFF;

                return this;
            }
            catch (Exception e)
            {
                // Fields assigned before the failing read keep their new values.
                Utils.Log(e.Message, "error");
            }
            return null;
        }
    }

    // Used for location and speed
    public class PositionMessage : AdsbMessage
    {
        public long positionAge;
        public float timeOfFix;
        public float latitude;
        public float longitude;
        public float altitude;
        public float velocityEast;
        public float velocityNorth;
        public float velocityUp;
        public long baroAge;
        public float barometricAltitude;
        public float barometricAltitudeRate;
        public bool timeOfFixValid;
        public int positionValid;
        public int velocityValid;
        public int barometricValid;

        public PositionMessage() : base(MessageType.POSITION)
        {
        }

        public override AdsbMessage Decode(byte[] msgBytes)
        {
            try
            {
                // Fields below run from offset 3 to 50; bytes 51 to 63 are not read.
                if (msgBytes.Length != 64)
                {
                    Utils.Log("Position message is wrong length", "info");
                    return null;
                }
                ByteBuffer bf = ByteBuffer.Wrap(msgBytes);
                bf.Order(ByteOrder.LittleEndian);

                bf.Get();
                bf.Get();
                bf.Get();

                // This age and baroAge are unsigned 32-bit values widened into long by the mask.
                positionAge = bf.Int & 0xFFFFFFFFL;
                timeOfFix = bf.Float;
                latitude = bf.Float;
                longitude = bf.Float;
                altitude = bf.Float;
                velocityEast = bf.Float;
                velocityNorth = bf.Float;
                velocityUp = bf.Float;
                baroAge = bf.Int & 0xFFFFFFFFL;
                barometricAltitude = bf.Float;
                barometricAltitudeRate = bf.Float;
                // Only a byte equal to 1 counts as true, and any other value gives false; the
                // three flags after it stay as numbers 0 to 255.
                timeOfFixValid = bf.Get() == 0x01;
                positionValid = bf.Get() & 0xFF;
                velocityValid = bf.Get() & 0xFF;
                barometricValid = bf.Get() & 0xFF;

                return this;
            }
            catch (Exception e)
            {
                Utils.Log(e.Message, "error");
            }
            return null;
        }
    }

    public class StatusMessage : AdsbMessage
    {
        public string ident;
        public int icao;
        public long model;
        public long serial;
        public long softwareVersion;
        public int firmwareStatus;
        public bool identValid;
        public bool txEnabled;

        public StatusMessage() : base(MessageType.STATUS)
        {
        }

        public override AdsbMessage Decode(byte[] msgBytes)
        {
            try
            {
                if (msgBytes.Length != 64)
                {
                    Utils.Log("Status message is wrong length", "info");
                    return null;
                }
                ByteBuffer bf = ByteBuffer.Wrap(msgBytes);
                bf.Order(ByteOrder.LittleEndian);

                bf.Get();
                bf.Get();
                bf.Get();

                // model, serial and softwareVersion are unsigned 32-bit values at offsets 3, 7 and
                // 11; icao at offset 15 stays signed.
                model = bf.Int & 0xFFFFFFFFL;
                serial = bf.Int & 0xFFFFFFFFL;
                softwareVersion = bf.Int & 0xFFFFFFFFL;
                icao = bf.Int;
                byte[] ident = new byte[8];
                bool isValidFormat = true;
                bf.Get(ident);
                // The ident at offsets 19 to 26 is kept only if all eight bytes are A to Z, 0 to 9
                // or space; a lowercase letter or a zero byte anywhere replaces it with eight
                // spaces.
                foreach (byte b in ident)
                {
                    if ((b < 'A' || b > 'Z') && (b < '0' || b > '9') && b != 32)
                    {
                        isValidFormat = false;
                        break;
                    }
                }
                if (isValidFormat == false)
                {
                    this.ident = "        ";
                }
                else
                {
                    this.ident = System.Text.Encoding.Default.GetString(ident);
                }
                // Offsets 27 to 29; the two flags are true only for a byte equal to 1.
                firmwareStatus = bf.Get() & 0xFF;
                identValid = bf.Get() == 0x01;
                txEnabled = bf.Get() == 0x01;

                return this;
            }
            catch (Exception e)
            {
                Utils.Log(e.Message, "error");
            }
            return null;
        }
    }

    public class TisbEventMessage : AdsbMessage
    {
        public int messageID;
        public int eventId;

        public TisbEventMessage() : base(MessageType.TISBEVENT)
        {
        }


        public override AdsbMessage Decode(byte[] msgBytes)
        {
            try
            {
                if (msgBytes.Length != 64)
                {
                    Utils.Log("Send Result is wrong length", "info");
                    return null;
                }
                ByteBuffer bf = ByteBuffer.Wrap(msgBytes);
                bf.Order(ByteOrder.LittleEndian);

                bf.Get();
                bf.Get();
                bf.Get();

                // Only messageID at offsets 3 to 6 and eventId at offset 7 are read; the other 56
                // bytes are ignored.
                messageID = bf.Int;
                eventId = bf.Get() & 0xFF;
                return this;
            }
            catch (Exception e)
            {
                Utils.Log(e.Message, "error");
            }
            return null;
        }
    }

    public class TisbMessage : AdsbMessage
    {
        public int messageID;
        public long address;
        public int content;
        public bool isReply;
        public bool replyRequested;

        public TisbMessage() : base(MessageType.MSGRECEIVE)
        {
        }

        public override AdsbMessage Decode(byte[] msgBytes)
        {
            try
            {
                if (msgBytes.Length != 64)
                {
                    Utils.Log("Tisb message is wrong length", "info");
                    return null;
                }
                ByteBuffer bf = ByteBuffer.Wrap(msgBytes);
                bf.Order(ByteOrder.LittleEndian);

                bf.Get();
                bf.Get();
                bf.Get();

                messageID = bf.Int;
                // address is an unsigned 32-bit value at offset 7, widened like the ages above.
                address = bf.Int & 0xFFFFFFFFL;
                // Keeps the low 14 bits of the 16-bit value at offsets 11 and 12: raw 0xFFFF reads
                // as -1 and masks to 16383, and 0x4005 masks to 5.
                content = bf.Short & 0x3fff;
                // Flags at offsets 13 and 14, true only for a byte equal to 1.
                isReply = bf.Get() == 0x01;
                replyRequested = bf.Get() == 0x01;
                return this;
            }
            catch (Exception e)
            {
                Utils.Log(e.Message, "error");
            }
            return null;
        }
    }
}
