/*
 * Listens to a Firebase database location and turns its TAF child into a Taf that is passed to the
 * supplied callback.
 */
using System;

using Android.Graphics;
using SydeRo;
using Android.App;
using Android.Runtime;
using Firebase;
using Firebase.Database;
using System.Linq.Expressions;

namespace SydeRo {
    public class TafExtractor : Java.Lang.Object, IValueEventListener {

        Action<SydeRo.Taf> action;
		public TafExtractor(Action<SydeRo.Taf> action) {
		    this.action = action;
		}


        public void OnDataChange(DataSnapshot dataSnapshot){
            try {
                var val = dataSnapshot.Value;
                // A missing TAF child gives the callback null. A missing field child makes
                // ToString throw, as does a time string shorter than six characters inside the Taf
                // constructor, and the catch below then also passes null.
                if (dataSnapshot.HasChild("TAF")) {
                    var chartUpdate = dataSnapshot.Child("TAF");
                    var text = chartUpdate.Child("taf_text").Value.ToString();
                    var time = chartUpdate.Child("time").Value.ToString();
                    var validFrom = chartUpdate.Child("valid_from").Value.ToString();
                    var validTo = chartUpdate.Child("valid_to").Value.ToString();
                    var taf = new Taf(text, time, validFrom, validTo);	
                    action(taf);
                } else {
                    action(null);
                }
            }catch (System.Exception e) {
                Utils.Log($"ERROR getting FireBase TAF: {e}", "info");
                Firebase.Crash.FirebaseCrash.Report(e);
                action(null);
            }
        }

        /// <summary>
        /// Cancellation is only logged; the callback is not invoked.
        /// </summary>
        public void OnCancelled(DatabaseError databaseError){
            Utils.Log($"Error reading FB Metar database: " + databaseError.ToString(), "info");
        }


    }
}
