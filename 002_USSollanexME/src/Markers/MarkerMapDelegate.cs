using System;
using Android.Runtime;

namespace US.Sollanex.ME.Markers
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='us.sollanex.me.markers']/interface[@name='MarkerMapDelegate']"
	[Register ("us/sollanex/me/markers/MarkerMapDelegate", "", "US.Sollanex.ME.Markers.IMarkerMapDelegateInvoker")]
	public interface IMarkerMapDelegate : IJavaObject, IDisposable
	
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me.markers']/interface[@name='MarkerMapDelegate']/method[@name='tapOnMarker' and count(parameter)=7 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='float'] and parameter[5][@type='android.graphics.PointF'] and parameter[6][@type='android.graphics.PointF'] and parameter[7][@type='android.graphics.PointF']]"
		[Register ("tapOnMarker", "(Ljava/lang/String;ILjava/lang/String;FLandroid/graphics/PointF;Landroid/graphics/PointF;Landroid/graphics/PointF;)V", "GetTapOnMarker_Ljava_lang_String_ILjava_lang_String_FLandroid_graphics_PointF_Landroid_graphics_PointF_Landroid_graphics_PointF_Handler:US.Sollanex.ME.Markers.IMarkerMapDelegateInvoker, ElnoNix")]
		void TapOnMarker (string p0, int p1, string p2, float p3, global::Android.Graphics.PointF p4, global::Android.Graphics.PointF p5, global::Android.Graphics.PointF p6);
	
		// Metadata.xml XPath method reference: path="/api/package[@name='us.sollanex.me.markers']/interface[@name='MarkerMapDelegate']/method[@name='updateMarkerInfo' and count(parameter)=2 and parameter[1][@type='us.sollanex.me.markers.MarkerInfo'] and parameter[2][@type='java.lang.String']]"
		[Register ("updateMarkerInfo", "(Lus/sollanex/me/markers/MarkerInfo;Ljava/lang/String;)V", "GetUpdateMarkerInfo_Lus_sollanex_me_markers_MarkerInfo_Ljava_lang_String_Handler:US.Sollanex.ME.Markers.IMarkerMapDelegateInvoker, ElnoNix")]
		void UpdateMarkerInfo (global::US.Sollanex.ME.Markers.MarkerInfo p0, string p1);
	}
}
