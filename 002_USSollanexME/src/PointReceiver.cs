using System;
using Android.Runtime;

namespace US.Sollanex.ME
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='us.sollanex.me']/interface[@name='PointReceiver']"
	[Register ("us/sollanex/me/PointReceiver", "", "US.Sollanex.ME.IPointReceiverInvoker")]
	public interface IPointReceiver : IJavaObject, IDisposable
	
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me']/interface[@name='PointReceiver']/method[@name='receivePoint' and count(parameter)=1 and parameter[1][@type='android.graphics.PointF']]"
		[Register ("receivePoint", "(Landroid/graphics/PointF;)V", "GetReceivePoint_Landroid_graphics_PointF_Handler:US.Sollanex.ME.IPointReceiverInvoker, ElnoNix")]
		void ReceivePoint (Android.Graphics.PointF p0);
	}
}
