using System;
using Android.Runtime;

namespace US.Sollanex.ME.Markers
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='us.sollanex.me.markers']/interface[@name='MarkerInfoReceiver']"
	[Register ("us/sollanex/me/markers/MarkerInfoReceiver", "", "US.Sollanex.ME.Markers.IMarkerInfoReceiverInvoker")]
	public interface IMarkerInfoReceiver : IJavaObject, IDisposable
	
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me.markers']/interface[@name='MarkerInfoReceiver']/method[@name='receiveMarkerInfo' and count(parameter)=1 and parameter[1][@type='us.sollanex.me.markers.MarkerInfo[]']]"
		[Register ("receiveMarkerInfo", "([Lus/sollanex/me/markers/MarkerInfo;)V", "GetReceiveMarkerInfo_arrayLus_sollanex_me_markers_MarkerInfo_Handler:US.Sollanex.ME.Markers.IMarkerInfoReceiverInvoker, ElnoNix")]
		void ReceiveMarkerInfo (global::US.Sollanex.ME.Markers.MarkerInfo[] p0);
	}
}
