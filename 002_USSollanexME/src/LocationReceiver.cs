using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='us.sollanex.me']/interface[@name='LocationReceiver']"
	[Register ("us/sollanex/me/LocationReceiver", "", "US.Sollanex.ME.ILocationReceiverInvoker")]
	public interface ILocationReceiver : IJavaObject, IDisposable
	
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/interface[@name='LocationReceiver']/method[@name='receiveLocation' and count(parameter)=1 and parameter[1][@type='us.sollanex.me.Location']]"
		[Register ("receiveLocation", "(Lus/sollanex/me/Location;)V", "GetReceiveLocation_Lus_sollanex_me_Location_Handler:US.Sollanex.ME.ILocationReceiverInvoker, ElnoNix")]
		void ReceiveLocation (global::US.Sollanex.ME.Location p0);
	}
}
