/*
 * Maps obstacle rows to a SQLite table through SQLite-net attributes and looks up terrain height
 * from per-degree tile files. GetAltitudeForLocation builds a file name from the location, reads
 * the whole file and hands the bytes to GetAltitudeFromTile, which picks one 16-bit sample from a
 * grid. Every failure path returns NOTERRAINDATA instead of throwing.
 */
using System;
using SQLite;
using Android.Locations;
using Android.Net;
using System.IO;

namespace SydeRo
{
    [Table("ZOBSTACLE")]
    public class Obstacle
    {
        /// <summary>
        /// Id is assigned by SQLite on insert.
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("Z_PK")]
        public int Id { get; set; }

        [Column("Z_ENT")]
        public int Ent { get; set; }

        [Column("Z_OPT")]
        public int Opt { get; set; }

        [Column("ZHEIGHTAGL")]
        public int AGL { get; set; }

        [Column("ZHEIGHTAMSL")]
        public int AMSL { get; set; }

        [Column("ZTILE")]
        public int Tile { get; set; }

        [Column("ZLONGITUDE")]
        public float Longitude { get; set; }

        [Column("ZLATITUDE")]
        public float Latitude { get; set; }

        [Column("ZHORIZACCURACY")]
        public string HorizontalAccuracy { get; set; }

        [Column("ZVERTACCURACY")]
        public string VerticalAccuracy { get; set; }

        [Column("ZLIGHTING")]
        public string Lighting { get; set; }

        [Column("ZMARKINGS")]
        public string Markings { get; set; }

        [Column("ZOBSTACLETYPE")]
        public string ObstacleType { get; set; }

    }

    public class Terrain
    {
        /// <summary>
        /// NOTERRAINDATA is returned whenever no height can be read; with DATARESOLUTION steps per
        /// degree, each grid row holds DATARESOLUTION + 1 samples.
        /// </summary>
        public const int NOTERRAINDATA = 10000;
        public const int DATARESOLUTION = 60;

        public Terrain()
        {

        }

		public string GetTileStringByLocation(Location location)
		{
			// Each part of the name is the floor of the coordinate: latitude 47.5 and longitude
			// -122.25 give N47W123, and exactly 0 counts as S or W.
			string latHemisphere = location.Latitude > 0 ? "N" : "S";
			string lonHemisphere = location.Longitude > 0 ? "E" : "W";
			return string.Format("{0}{1:00}{2}{3:000}", latHemisphere, Math.Abs(Math.Floor(location.Latitude)), lonHemisphere, Math.Abs(Math.Floor(location.Longitude)));
		}

		public int GetAltitudeForLocation(Location loc)
		{
			// Files must be in FILE_DIR/terrain/
			// in files with a file extension of .hgt.sum
			if (loc.Latitude >= 90 || loc.Latitude <= -90 || loc.Longitude >= 180 || loc.Longitude <= -180) {
                return NOTERRAINDATA;
            }
            var filePath = $"{Utils.FILE_DIR}/terrain/{GetTileStringByLocation(loc)}.hgt.sum";
            

            if (!File.Exists(filePath))
                return NOTERRAINDATA;

            byte[] tile;
            try
            {
                tile = File.ReadAllBytes(filePath);
            }
            catch (Exception e)
            {
                Utils.Log("Error reading terrain file: " + e.ToString(), "error");
                return NOTERRAINDATA;
            }

            return GetAltitudeFromTile(loc, tile);
        }

        public int GetAltitudeFromTile(Location loc, byte[] tile)
        {
            int rVal = tile.Length;

            if (rVal == 0)
                return NOTERRAINDATA;

            // Fractions keep the sign of the coordinate; north of the equator the row is counted
            // from the tile's north edge, and west of Greenwich a negative fraction is shifted up
            // by 1. Example: latitude 47.75 gives y = 15, longitude -122.5 gives x = 30, and the
            // byte offset is 2 * (15 * 61 + 30) = 1890.
            double latFraction = loc.Latitude - (int)loc.Latitude;
            double lonFraction = loc.Longitude - (int)loc.Longitude;

            if (loc.Latitude > 0)
                latFraction = 1 - latFraction;

            if (loc.Longitude < 0)
                lonFraction = 1 + lonFraction;

            int y = (int)Math.Abs(latFraction * 60);
            int x = (int)Math.Abs(lonFraction * 60);

            Int16 rval = NOTERRAINDATA;
            try
            {
                // Samples are two bytes each in rows 61 wide, and both bytes at the offset must
                // lie inside the tile.
                if ((2 * (y * DATARESOLUTION + y + x)) > tile.Length - 2)
                {
                    Utils.Log(" Tried to read past end of terrain tile", "warning");
                    return NOTERRAINDATA;
                }

                // BitConverter reads in the machine's byte order; if it throws, rval is still
                // NOTERRAINDATA.
                rval = BitConverter.ToInt16(tile, 2 * (y * DATARESOLUTION + y + x));
            }
            catch (Exception e) {
				Utils.Log("Error reading terrain tile: " + e.ToString (), "error");
			}

            return rval;
        }
    }
}
