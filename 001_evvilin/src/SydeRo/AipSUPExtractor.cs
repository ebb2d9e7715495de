/*
 * Reads a Firebase Realtime Database snapshot of AIP SUP entries. It turns each child's name, url
 * and ident values into a DocumentDatabaseModel and hands the accumulated list to the callback
 * given at construction. A cancelled read is only logged, and the callback is not called.
 */
using System;
using System.Collections.Generic;
using Firebase.Database;
using Java.Lang;
using Java.Util;

namespace SydeRo
{
    public class AipSUPExtractor : Java.Lang.Object, IValueEventListener
    {
        Action<List<DocumentDatabaseModel>> action;
        /// <summary>
        /// Created once in the constructor and added to on each data change, so every callback
        /// receives this same list instance.
        /// </summary>
        List<DocumentDatabaseModel> sups;

        public AipSUPExtractor(Action<List<DocumentDatabaseModel>> action)
        {
            this.action = action;
            sups = new List<DocumentDatabaseModel>();
        }

        public void OnDataChange(DataSnapshot snapshot)
        {
            // A node with no value has no children to read, so the callback gets the list as it
            // stands, which is empty on a first read.
            if(snapshot.Value == null) {
                action(sups);
                return;
            }

            IIterator children = snapshot.Children.Iterator();
            while (children.HasNext)
            {
                var d = new DocumentDatabaseModel();
                DataSnapshot s = (DataSnapshot)children.Next();

                d.title = s.Child("name").Value.ToString();
                d.url = s.Child("url").Value.ToString();
                d.seq_id = s.Child("ident").Value.ToString();

                sups.Add(d);
            }

            action(sups);
        }

        public void OnCancelled(DatabaseError databaseError)
        {
            Utils.Log("Error reading AIP SUPs database: " + databaseError.ToString(), "info");
        }
    }
}
