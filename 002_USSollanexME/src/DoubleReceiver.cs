using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='us.sollanex.me']/interface[@name='DoubleReceiver']"
	[Register ("us/sollanex/me/DoubleReceiver", "", "US.Sollanex.ME.IDoubleReceiverInvoker")]
	public interface IDoubleReceiver : IJavaObject, IDisposable
	
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/interface[@name='DoubleReceiver']/method[@name='receiveDouble' and count(parameter)=1 and parameter[1][@type='double']]"
		[Register ("receiveDouble", "(D)V", "GetReceiveDouble_DHandler:US.Sollanex.ME.IDoubleReceiverInvoker, ElnoNix")]
		void ReceiveDouble (double p0);
	}
}
