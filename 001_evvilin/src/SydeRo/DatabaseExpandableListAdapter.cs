/*
 * Backs an expandable list where each group is a header string and its children are the
 * MapDataDownload entries stored under that same header in m_data. Group counts, ids and labels
 * come from m_headers by position. Child counts and child rows look up m_data by the header at
 * that position, so every header must be a key in the dictionary. Each child row shows the area
 * name plus a button label and status text chosen by the download status.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Views;
using Android.Widget;
using SydeRo;
using Android.Graphics;

namespace SydeRo {
    public class DatabaseExpandableListAdapter : BaseExpandableListAdapter {


        Context context;
        List<string> m_headers;
        /// <summary>
        /// Public; the adapter reads this dictionary on every count and row bind and keeps no copy
        /// of its lists.
        /// </summary>
        public Dictionary<string, List<MapDataDownload>> m_data;

        public DatabaseExpandableListAdapter(Context c, List<string> headers, Dictionary<string, List<MapDataDownload>> data) : base() {
            context = c;
            m_headers = headers;
            m_data = data;
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition) {
            // Child is the Database name, which is the Header.
            return m_headers[groupPosition];
        }

        public override long GetChildId(int groupPosition, int childPosition) {
            // this should be the database ID but we dont need it
            return childPosition;
        }

        public override Java.Lang.Object GetGroup(int groupPosition) {
            return m_headers[groupPosition];
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition) {
            return true;
        }


        public override int GroupCount { get { return m_headers.Count(); } }

        public override bool HasStableIds {
            get {
                return true;
            }
        }

        public override long GetGroupId(int groupPosition) {
            return groupPosition;
        }

        /// <summary>
        /// Throws KeyNotFoundException when the header at this position has no entry in m_data.
        /// </summary>
        public override int GetChildrenCount(int groupPosition) {
            var header = m_headers[groupPosition];
            return m_data[header].Count;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent) {
            // The list can hand back an earlier row as convertView, so a layout is only inflated
            // when none is given. Every field below is set on each call to overwrite values left
            // from the previous item.
            View v = convertView;
            if (v == null) {
                LayoutInflater infalInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                v = infalInflater.Inflate(Resource.Layout.item_download_list, null);
            }

            TextView statusTextView = v.FindViewById<TextView>(Resource.Id.txtStatus);
            TextView textView = v.FindViewById<TextView>(Resource.Id.textView10);
            TextView button = v.FindViewById<TextView>(Resource.Id.btnMapDownOrDel);

            // Ensure theyre black (the button is set to blue below)
            statusTextView.SetTextColor(Color.Black);
            button.SetTextColor(Color.Black);

            // Uses the same two-step lookup as GetChildrenCount: the header by group position,
            // then the download at the child position in that header's list.
            MapDataDownload area = m_data[m_headers[groupPosition]][childPosition];

            textView.Text = area.name;
            string mbSize = "";
            // A size of zero or less leaves the text empty; otherwise bytes are divided by
            // 1048576, so 5767168 bytes gives "5.5 MB".
            if (area.download_size > 0) {
                mbSize = String.Format("{0:F1} MB", area.download_size / 1048576.0f);
            }


            // Any other status is treated as not downloaded and offers a download with its size.
            switch (area.status){

                // Only Downloaded turns the status green. Downloading and Deleting clear the
                // status text and keep both views black, and the size text appears only in the
                // default case.
                case (int)MapDataStatus.Downloaded:
                    button.Text = "Delete";
                    statusTextView.Text = "Saved OK";
                    statusTextView.SetTextColor(Color.DarkGreen);
                    break;
                case (int)MapDataStatus.Downloading:
                    button.Text = "Downloading";
                    statusTextView.Text = "";
                    break;
                case (int)MapDataStatus.Deleting:
                    button.Text = "Deleting";
                    statusTextView.Text = "";
                    break;
                default:
                    button.Text = "Download";
                    statusTextView.Text = mbSize;
                    button.SetTextColor(Color.Blue);
                    break;
            }
            return v;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent) {
            View v = convertView;
            if (v == null) {
                LayoutInflater infalInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                v = infalInflater.Inflate(Resource.Layout.item_download_list_header, null);
            }
            
            TextView header = v.FindViewById<TextView>(Resource.Id.lblListHeader);
            header.Text = m_headers[groupPosition];
            return v;
        }
    }
}
