using System;
using Android.Runtime;

namespace US.Sollanex.ME.Markers
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='us.sollanex.me.markers']/interface[@name='DynamicMarkerMapDelegate']"
	[Register ("us/sollanex/me/markers/DynamicMarkerMapDelegate", "", "US.Sollanex.ME.Markers.IDynamicMarkerMapDelegateInvoker")]
	public interface IDynamicMarkerMapDelegate : IJavaObject, IDisposable
	
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me.markers']/interface[@name='DynamicMarkerMapDelegate']/method[@name='tapOnMarker' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.graphics.PointF'] and parameter[4][@type='android.graphics.PointF']]"
		[Register ("tapOnMarker", "(Ljava/lang/String;Ljava/lang/String;Landroid/graphics/PointF;Landroid/graphics/PointF;)V", "GetTapOnMarker_Ljava_lang_String_Ljava_lang_String_Landroid_graphics_PointF_Landroid_graphics_PointF_Handler:US.Sollanex.ME.Markers.IDynamicMarkerMapDelegateInvoker, ElnoNix")]
		void TapOnMarker (string p0, string p1, global::Android.Graphics.PointF p2, global::Android.Graphics.PointF p3);
	}
}
