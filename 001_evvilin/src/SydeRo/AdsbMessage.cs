namespace SydeRo
{
    public abstract class AdsbMessage
    {
        public int reportNo;
        public int protocolVer;
        public MessageType type;

        /// <summary>
        /// Subclasses parse the whole buffer, header included, and DecodeInput returns their result
        /// unchanged.
        /// </summary>
        public abstract AdsbMessage Decode(byte[] msgBytes);

        protected AdsbMessage(MessageType type)
        {
            this.type = type;
        }

        /// <summary>
        /// Checks the three header bytes (report number, protocol version, type) and dispatches on
        /// the type byte; any rejected header yields null.
        /// </summary>
        public static AdsbMessage DecodeInput(byte[] msgBytes)
        {
            int len = msgBytes.Length;
            // Bytes 0 to 2 are read below, so this check guards those indexes.
            if (len < 3)
            {
                Utils.Log("Message truncated", "info");
                return null;
            }

            // Only report 1 and protocol 1 pass; for example, a buffer starting 2,1 is logged and
            // dropped.
            if (msgBytes[0] != 1)
            {
                Utils.Log("Message report incorrect " + msgBytes[0] + " != " + 1 + "  type is " + (msgBytes[2] & 0xFF) + " protocol is " + msgBytes[1], "info");
                return null;
            }

            if (msgBytes[1] != 1)
            {
                Utils.Log("Message protocol incorrect", "info");
                return null;
            }

            MessageType message_type = (MessageType)(msgBytes[2] & 0xFF);

            AdsbMessage msg = null;
            switch (message_type)
            {
                case MessageType.STATUS:
                    msg = new StatusMessage();
                    break;
                case MessageType.MSGRECEIVE:
                    msg = new TisbMessage();
                    break;
                case MessageType.PLANEREPORT:
                    msg = new PlaneMessage();
                    break;
                case MessageType.POSITION:
                    msg = new PositionMessage();
                    break;
                case MessageType.TISBEVENT:
                    msg = new TisbEventMessage();
                    break;
                // Unknown type bytes return null without logging, unlike the header checks above.
                default:
                    return null;
            }
            // Header values are set before Decode runs, so Decode can already read them.
            msg.reportNo = (msgBytes[0] & 0xFF);
            msg.protocolVer = (msgBytes[1] & 0xFF);
            return msg.Decode(msgBytes);
        }
    }
}
