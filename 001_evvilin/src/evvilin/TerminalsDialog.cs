using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SydeRo;

namespace evvilin
{
	/// <summary>
	/// Finds an aerodrome by the start of its identifier or name, in the regions shown, and picks
	/// it: it becomes the airport page's aerodrome, and its identifier is handed back as "terminal".
	/// </summary>
	[Activity(Label = "TerminalsDialog")]
	public class TerminalsDialog : Activity
	{
		List<string> m_terminals = new List<string>();

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.terminals_dialog);
			EditText search = FindViewById<EditText>(Resource.Id.terminalSearch);
			ListView list = FindViewById<ListView>(Resource.Id.terminalList);
			search.TextChanged += (sender, e) =>
			{
				m_terminals = DatabaseManager.GetTerminalList(search.Text.ToUpperInvariant());
				list.Adapter = new ArrayAdapter<string>(this, Resource.Layout.settings_menu_item, m_terminals);
			};
			list.ItemClick += (sender, e) =>
			{
				string entry = m_terminals[e.Position];
				string identifier = entry.Substring(entry.LastIndexOf('(') + 1).TrimEnd(')');
				DatabaseManager.SaveNavDataObject(DatabaseManager.GetTerminalforIdentifier(identifier));
				Intent result = new Intent();
				result.PutExtra("terminal", identifier);
				SetResult(Result.Ok, result);
				Finish();
			};
		}
	}
}
