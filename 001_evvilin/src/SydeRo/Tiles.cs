/*
 * Holds a map tile factory and the live traffic model. AdspiHandler opens a TCP connection and
 * reads one text line at a time. In parsePacketData each line is checked and routed to the
 * AdsbTraffic stored under its hex ident, and a new one is created the first time an ident
 * appears. Two timers run alongside: one hides or drops targets that fall silent, and the other
 * restarts the read loop when it has stopped. Every access to the target dictionary locks the
 * dictionary itself, and getTraffic hands out a copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using US.Sollanex.ME.Virtualmaps;
using US.Sollanex.ME;
using System.IO;

namespace SydeRo

{
    public class velocityTileFactory : TileFactory
    {
        public velocityTileFactory(US.Sollanex.ME.MapView mapview) : base(mapview) { }
        /// <summary>
        /// Flips the row index before the base factory loads it: at level 3 there are 8 rows, so Y
        /// = 2 becomes 8 - 2 - 1 = 5.
        /// </summary>
        public override void RequestTile(TileProviderRequest request)
        {
            request.Y = (((int)System.Math.Pow(2, request.Level)) - (request.Y) - 1);
            base.RequestTile(request);
        }
    }

    public class TextListItem
    {
        public string title;
        public string type;
        public string document_url;
    }
    /*
     * AdsbTraffic holds information about the target.
     * AdsbTraffic.update() Updates info about target. Use the AdsbTraffic.Source to decide which type of messages to use. Currently the old adsPI messages are still used.
     * AdspiConnection: This is a static class that tries to establish the connection and then maintain it.
     * AdspiHandler: handles the actual process of pulling messages.
     * */

    public class AdsbTraffic
    {
        /// <summary>
        /// Set when a position parses, and cleared on a failed position parse, by
        /// forgetSilentTraffic and by AdspiHandler.stop.
        /// </summary>
        public bool Show;
        private System.Timers.Timer m_updateTimer;

        public string trafficID { get; set; }
        public string callsign { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        public int altitude { get; set; }
        public int track { get; set; }
        public int groundSpeed { get; set; }
        public int verticalVelocity { get; set; }
        public DateTime timeLastUpdated { get; set; }
        public FlightStatus flightStatus { get; set; }
        public Source source { get; set; }  // This is the source of updates

        public enum FlightStatus { OnGround, Airbourne }
        public enum Source { Adspi, Enigma, FlightRadar, FentaDexLive }

        public AdsbTraffic()
        {
            callsign = "";
            altitude = 0;
            groundSpeed = 0;
            Show = false;
            timeLastUpdated = System.DateTime.UtcNow;
            source = Source.Adspi;
        }

        /// <summary>
        /// Adspi and Enigma lines go through the same BaseStation parser; for FlightRadar and
        /// FentaDexLive nothing is parsed and false is returned. timeLastUpdated is refreshed in
        /// every case, even for a rejected line, so any line keeps a target from being hidden or
        /// removed.
        /// </summary>
        public bool update(string message)
        {
            bool rval = false;
            switch (source)
            {
                case Source.Adspi:
                    rval = updateAdsPiTraffic(message);
                    break;
                case Source.Enigma:
                    rval = updateEnigmaTraffic(message);
                    break;
            }
            timeLastUpdated = System.DateTime.UtcNow;
            return rval;
        }

        public bool updateAdsPiTraffic(string message)
        {
            bool rVal = true;

            string[] messageParts = message.Split(',');

            // A BaseStation line has 22 comma-separated fields; [0] must be MSG, [1] is the
            // transmission type and [4] the hex ident.
            if (messageParts.Length != 22)
            {
                return false;
            }

            String messageType = messageParts[0];
            String icao = messageParts[4];

            if (!messageType.Equals("MSG") || messageParts[4].Equals(""))
            {
                Utils.Log("AdsbTraffic: not a valid adsPiString", "warning");
                return false;
            }

            // Lowercased here, while AdspiHandler keys its dictionary by the ident exactly as
            // received.
            trafficID = messageParts[4].ToLower();

            // Type 1 sets the callsign, type 2 a ground position, type 3 an airborne position with
            // altitude, and type 4 speed, vertical rate and track; any other type only sets
            // trafficID and returns true. An empty field leaves the previous value, so MSG,3 with
            // 35000 in field 11 and empty coordinates updates only the altitude and shows the
            // target.
            switch (messageParts[1])
            {
                case "1":
                    callsign = messageParts[10];
                    break;
                case "2":
                    flightStatus = FlightStatus.OnGround;
                    try
                    {
                        if (!messageParts[14].Equals(""))
                            latitude = Double.Parse(messageParts[14], System.Globalization.CultureInfo.InvariantCulture);
                        if (!messageParts[15].Equals(""))
                            longitude = Double.Parse(messageParts[15], System.Globalization.CultureInfo.InvariantCulture);
                        Show = true;
                    }
                    catch
                    {
                        // A failed parse hides the target and returns false; a latitude parsed
                        // before the failure keeps its new value.
                        Show = false;
                        rVal = false;
                    }
                    break;
                case "3":
                    flightStatus = FlightStatus.Airbourne;
                    try
                    {
                        if (!messageParts[14].Equals(""))
                            latitude = Double.Parse(messageParts[14], System.Globalization.CultureInfo.InvariantCulture);
                        if (!messageParts[15].Equals(""))
                            longitude = Double.Parse(messageParts[15], System.Globalization.CultureInfo.InvariantCulture);
                        if (!messageParts[11].Equals(""))
                            altitude = Int32.Parse(messageParts[11]);
                        Show = true;
                    }
                    catch
                    {
                        Show = false;
                        rVal = false;
                    }
                    break;
                case "4":
                    // Errors here are swallowed and true is returned; fields parse in the order
                    // speed, vertical rate, track, so those before a failure keep their new values
                    // and the rest keep their old ones.
                    try
                    {
                        if (!messageParts[12].Equals(""))
                            groundSpeed = Int32.Parse(messageParts[12]);
                        if (!messageParts[16].Equals(""))
                            verticalVelocity = Int32.Parse(messageParts[16]);
                        if (!messageParts[13].Equals(""))
                            track = Int32.Parse(messageParts[13]);
                    }
                    catch
                    {
						// intentionally do nothing with this error
                    } // not much to do with this
                    break;
            }
            return rVal;
        }

        /// <summary>The Enigma receiver's lines are BaseStation text, as the ADS-Pi's.</summary>
        public bool updateEnigmaTraffic(string message)
        {
            return updateAdsPiTraffic(message);
        }

        /// <summary>
        /// Reads a binary record in the machine's byte order: doubles for latitude at 8 and
        /// longitude at 16, then int32 values for track at 24, altitude at 28, ground speed at 32,
        /// ident at 36 as a decimal string, and flight status at 40, where any int is cast to the
        /// enum. A record under 44 bytes throws, possibly after altitude is already stored; Show,
        /// callsign and verticalVelocity keep their values.
        /// </summary>
        public void update(byte[] data)
        {

            altitude = BitConverter.ToInt32(data, 28);
            flightStatus = (FlightStatus)BitConverter.ToInt32(data, 40);
            groundSpeed = BitConverter.ToInt32(data, 32);
            latitude = BitConverter.ToDouble(data, 8);
            longitude = BitConverter.ToDouble(data, 16);
            source = Source.FentaDexLive;
            timeLastUpdated = System.DateTime.UtcNow;
            track = BitConverter.ToInt32(data, 24);
            trafficID = BitConverter.ToInt32(data, 36).ToString();
        }
    }

    /// <summary>
    /// Owns the one shared handler; the loop started by connect runs on a thread-pool thread
    /// because start blocks until the connection ends.
    /// </summary>
    public static class AdspiConnection
    {
        public static AdspiHandler adspiHandler;

        public static void connect()
        {
            if (adspiHandler == null)
            {
                adspiHandler = new AdspiHandler();
            }
            // Stopping first makes the running loop exit after its next line, and start also takes
            // a new loop number, so the old loop cannot go on reading.
            if (adspiHandler.isRunning()) { adspiHandler.stop(); }
            adspiHandler.IP = Utils.getSetting("adspiIP");
            System.Threading.ThreadPool.QueueUserWorkItem(o => adspiHandler.start());
        }

        public static void disconnect()
        {
            if (adspiHandler != null)
            {
                adspiHandler.stop();
            }
        }
    }

    /// <summary>
    /// m_running and m_loop are static and shared by every instance; the dictionary, counter and
    /// timers belong to each instance.
    /// </summary>
    public class AdspiHandler
    {
        private const int TIMEOUT = 15000;
        private const int PORT = 30003;
        private const int CONNECTINTERVAL = 60000;
        private static bool m_running;
        /// <summary>
        /// The number of the newest read loop; an older loop ends at its next line.
        /// </summary>
        private static int m_loop;

        // Contains all targets indexed by uniqie ICAO address.
        private Dictionary<String, AdsbTraffic> m_traffic;

        /// <summary>
        /// Counts targets added since the last stop; removals by forgetSilentTraffic do not lower
        /// it.
        /// </summary>
        private int m_nrOfTargets;
        private System.Timers.Timer m_updateTimer;
        private System.Timers.Timer m_connectTimer;
        public string IP { get; set; }

        public AdspiHandler()
        {
            m_nrOfTargets = 0;
            m_running = false;
            m_traffic = new Dictionary<String, AdsbTraffic>();

            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the sweep runs
            // alongside the read loop and relies on the dictionary lock.
            m_updateTimer = new System.Timers.Timer(TIMEOUT);
            // Runs every TIMEOUT ms.
            m_updateTimer.Elapsed += delegate
            {
                forgetSilentTraffic(m_traffic);
            };
            m_updateTimer.Start();

            m_connectTimer = new System.Timers.Timer(CONNECTINTERVAL);
            // Every 60 s, restarts the read loop if it is not running, blocking this timer's
            // thread until the connection ends. stop() halts this timer and start() starts it again.
            m_connectTimer.Elapsed += delegate
            {
                if (!m_running)
                {
                    start();
                }
            };
            m_connectTimer.Start();
        }

        /// <summary>
        /// Targets silent for over 15 s are hidden, and those silent for over 120 s are removed.
        /// ToList takes a snapshot so entries can be removed while iterating.
        /// </summary>
        public static void forgetSilentTraffic(Dictionary<String, AdsbTraffic> m_traffic)
        {
            lock (m_traffic)
            {
                // Both sides of each check are UTC because timeLastUpdated comes from UtcNow;
                // removal is checked first, so a removed target is not hidden as well.
                foreach (KeyValuePair<String, AdsbTraffic> traffic in m_traffic.ToList())
                {
                    // Remove target if too old
                    if (System.DateTime.Now.ToUniversalTime() > traffic.Value.timeLastUpdated + TimeSpan.FromSeconds(120))
                    {
                        m_traffic.Remove(traffic.Key);
                        continue;
                    }
                    if (System.DateTime.Now.ToUniversalTime() > traffic.Value.timeLastUpdated + TimeSpan.FromSeconds(TIMEOUT / 1000))
                        traffic.Value.Show = false;
                }
            }
        }

        public Dictionary<String, AdsbTraffic> getTraffic()
        {
            lock (m_traffic)
            {
                // The copy holds the same AdsbTraffic objects, so callers see later changes to
                // them but not targets added or removed afterwards.
                return new Dictionary<String, AdsbTraffic>(m_traffic);
            }
        }

        public void start()
        {
            // Restarts the connect timer that stop halts, then takes a new loop number; an older
            // loop sees the mismatch after its next line and exits without changing m_running.
            m_connectTimer.Start();
            int loop = System.Threading.Interlocked.Increment(ref m_loop);
            try
            {
                using (System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient())
                {
                    // A null IP throws here inside the try and is handled like a failed
                    // connection.
                    Utils.Log("Adspi Handler Connecting to: " + IP.ToString(), "info");
                    // ReadLine throws after 6 s without data; the catch clears m_running and the
                    // connect timer retries within 60 s.
                    client.ReceiveTimeout = 6000;
                    client.Connect (IP, PORT);
                    // Set only after Connect succeeds, so while the host is unreachable the
                    // connect timer keeps retrying.
                    m_running = true;
                    using (StreamReader sr = new StreamReader(client.GetStream()))
                    {
                        String line;
                        // ReadLine runs before the checks, so a stopped or replaced loop still
                        // reads one more line, drops it, and exits.
                        while ((line = sr.ReadLine()) != null && m_running && loop == m_loop)
                        {
                            parsePacketData(line);

                        }
                    }

                    Utils.Log("loop over, closing socket", "info");
                    // Only the newest loop clears the flag, so an old loop ending cannot mark a
                    // newer live connection as stopped.
                    if (loop == m_loop)
                        m_running = false;
                }
            }
            catch (Exception ex)
            {
                Utils.Log("AdsPiHandler: Error connecting to socket " + ex, "info");
                if (loop == m_loop)
                    m_running = false;
            }
        }

        public void stop()
        {
            // Hides every target but keeps them; the read loop stops after its next line, or when
            // ReadLine times out.
            lock (m_traffic)
            {
                foreach (KeyValuePair<String, AdsbTraffic> traffic in m_traffic)
                    traffic.Value.Show = false;
            }
            m_nrOfTargets = 0;
            m_connectTimer.Stop();
            m_running = false;
        }

        public bool isRunning()
        {
            return m_running;
        }

        public int nrOfTargets()
        {
            return m_nrOfTargets;
        }

        private void parsePacketData(string data)
        {
            string[] messageParts = data.Split(',');

            string messageType = messageParts[0];
            // Field 4 is read only when present, so a short line reaches the check below instead
            // of throwing.
            string icao = messageParts.Length > 4 ? messageParts[4] : "";

            if (messageParts.Length != 22 || !messageType.Equals("MSG") || icao.Equals(""))
            {
                Utils.Log("AdsbTraffic: not a valid adsPiString", "warning");
                return;
            }

            lock (m_traffic)
            {
                if (m_traffic.ContainsKey(icao))
                {
                    // Each target is also locked while it changes, because getTraffic hands the
                    // same objects to callers.
                    lock (m_traffic[icao])
                    {
                        m_traffic[icao].update(data);
                    }
                }
                else
                {
                    // A new target is filled before it is added, and the count rises only for new
                    // idents; its key is the ident as received, not the lowercased trafficID.
                    AdsbTraffic newTraffic = new AdsbTraffic();
                    newTraffic.source = AdsbTraffic.Source.Adspi;
                    newTraffic.update(data);
                    m_traffic.Add(icao, newTraffic);
                    m_nrOfTargets++;
                }
            }
        }
    }
}
