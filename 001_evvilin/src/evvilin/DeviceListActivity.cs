/*
 * Shows a dialog-styled picker of Bluetooth devices and returns the chosen device's address to the
 * activity that started it. OnCreate fills one list with already-bonded devices and connects both
 * lists to the same click handler. The scan button starts discovery. The nested Receiver then adds
 * each newly found unbonded device to the second list and restores the title when discovery ends.
 * Every entry reads name, newline, address, so DeviceListClick recovers the address from the last
 * 17 characters. The receiver is registered in OnCreate and unregistered in OnDestroy, which also
 * stops any discovery still running.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace evvilin
{
    /// <summary>
    /// Because orientation and keyboard changes are declared as handled, rotation does not recreate
    /// the activity, so a running discovery and the filled lists survive.
    /// </summary>
    [Activity(Label = "Select_device", Theme = "@android:style/Theme.Dialog", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden)]
    public class DeviceListActivity : Activity
    {
        // Debugging
        private const string TAG = "DeviceListActivity";
        private const bool Debug = true;

        // Return Intent extra
        public const string EXTRA_DEVICE_ADDRESS = "device_address";

        // Member fields
        private BluetoothAdapter btAdapter;
        /// <summary>
        /// The two adapters are static so the nested Receiver, which only holds a plain Activity,
        /// can add to them; each OnCreate replaces them with adapters bound to the new instance.
        /// </summary>
        private static ArrayAdapter<string> pairedDevicesArrayAdapter;
        private static ArrayAdapter<string> newDevicesArrayAdapter;
        private Receiver receiver;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // This request must come before SetContentView, or Android throws; it enables the
            // title-bar spinner that is toggled during discovery.
            RequestWindowFeature(WindowFeatures.IndeterminateProgress);

            SetContentView(Resource.Layout.device_list);

            // The result is preset to Canceled so that leaving by Back, or by any path that does
            // not reach DeviceListClick, reports Canceled to the caller.
            SetResult(Result.Canceled);

            Button scanButton = FindViewById<Button>(Resource.Id.button_scan);
            // The scan button is hidden after its first press, so the button starts discovery at
            // most once.
            scanButton.Click += (sender, e) =>
            {
                DoDiscovery();
                ((View)sender).Visibility = ViewStates.Gone;
            };

            pairedDevicesArrayAdapter = new ArrayAdapter<string>(this, Resource.Layout.device_name);
            newDevicesArrayAdapter = new ArrayAdapter<string>(this, Resource.Layout.device_name);

            ListView pairedListView = FindViewById<ListView>(Resource.Id.paired_devices);
            pairedListView.Adapter = pairedDevicesArrayAdapter;
            pairedListView.ItemClick += DeviceListClick;

            ListView newDevicesListView = FindViewById<ListView>(Resource.Id.new_devices);
            newDevicesListView.Adapter = newDevicesArrayAdapter;
            newDevicesListView.ItemClick += DeviceListClick;

            receiver = new Receiver(this);

            // One receiver serves both the found and the discovery-finished broadcasts; OnReceive
            // tells them apart by action.
            IntentFilter filter = new IntentFilter(BluetoothDevice.ActionFound);
            RegisterReceiver(receiver, filter);

            filter = new IntentFilter(BluetoothAdapter.ActionDiscoveryFinished);
            RegisterReceiver(receiver, filter);

            btAdapter = BluetoothAdapter.DefaultAdapter;

            ICollection<BluetoothDevice> pairedDevices = btAdapter.BondedDevices;

            if (pairedDevices.Count > 0)
            {
                FindViewById<View>(Resource.Id.title_paired_devices).Visibility = ViewStates.Visible;

                foreach (BluetoothDevice device in pairedDevices)
                {
                    pairedDevicesArrayAdapter.Add(device.Name + "\n" + device.Address);
                }
            }
            else
            {
                string noDevices = "No Devices";
                // This placeholder is shorter than 17 characters, so DeviceListClick ignores a
                // click on it.
                pairedDevicesArrayAdapter.Add(noDevices);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (btAdapter != null)
            {
                // Discovery belongs to the adapter and would keep running after this activity
                // closes unless it is cancelled here.
                btAdapter.CancelDiscovery();
            }

            UnregisterReceiver(receiver);
        }

        private void DoDiscovery()
        {
            Log.Debug(TAG, "doDiscovery()");

            SetProgressBarIndeterminateVisibility(true);
            SetTitle(Resource.String.scanning);

            FindViewById<View>(Resource.Id.title_new_devices).Visibility = ViewStates.Visible;

            // A discovery already in progress is cancelled first, so a new one always starts
            // fresh.
            if (btAdapter.IsDiscovering)
            {
                btAdapter.CancelDiscovery();
            }

            btAdapter.StartDiscovery();
        }

        private void DeviceListClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            btAdapter.CancelDiscovery();

            string info = ((TextView)e.View).Text;
            // A Bluetooth address in its usual colon-separated form is 17 characters long; shorter
            // text, such as the placeholder, cannot contain one and is ignored.
            if (info.Length < 17)
                return;
            // For example, "Phone\n00:11:22:33:44:55" has length 23, so Substring(6) yields
            // "00:11:22:33:44:55".
            string address = info.Substring(info.Length - 17);

            Intent intent = new Intent();
            intent.PutExtra(EXTRA_DEVICE_ADDRESS, address);

            SetResult(Result.Ok, intent);
            Finish();
        }

        /// <summary>
        /// Handles discovery broadcasts for the owning activity: it writes to the static
        /// new-devices adapter and updates the owner's title and spinner.
        /// </summary>
        public class Receiver : BroadcastReceiver
        {
            private Activity _chat;

            public Receiver(Activity chat)
            {
                _chat = chat;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                string action = intent.Action;

                // When discovery finds a device
                if (action == BluetoothDevice.ActionFound)
                {
                    // Get the BluetoothDevice object from the Intent
                    BluetoothDevice device = (BluetoothDevice)intent.GetParcelableExtra(BluetoothDevice.ExtraDevice);

                    // If it's already paired, skip it, because it's been listed already
                    if (device.BondState != Bond.Bonded)
                    {
                        newDevicesArrayAdapter.Add(device.Name + "\n" + device.Address);
                    }

                    // When discovery is finished, change the Activity title
                }
                else if (action == BluetoothAdapter.ActionDiscoveryFinished)
                {
                    _chat.SetProgressBarIndeterminateVisibility(false);
                    _chat.SetTitle(Resource.String.select_device);

                    // If discovery ends without finding anything, a none-found entry is added so
                    // the list is not left blank.
                    if (newDevicesArrayAdapter.Count == 0)
                    {
                        string noDevices = _chat.Resources.GetText(Resource.String.none_found).ToString();
                        newDevicesArrayAdapter.Add(noDevices);
                    }
                }
            }
        }
    }
}
