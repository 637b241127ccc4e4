using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Controls
{
	/// <summary>A text box; DataType "Date" gives a DateTime; LookupCommand adds a "..." button; Command fires on change.</summary>
	public class EditBox : TextBox, IValueControl, IPostBackEventHandler
	{
		/// <summary>The component path shown and edited.</summary>
		public string Bind { get; set; }
		/// <summary>Whether ValidatePageControls needs a value.</summary>
		public bool Required { get; set; }
		/// <summary>"Date" for a date.</summary>
		public string DataType { get; set; }
		/// <summary>The applet method of the "..." button.</summary>
		public string LookupCommand { get; set; }
		/// <summary>The applet method fired when the text changes.</summary>
		public string Command { get; set; }

		/// <summary>The text; with DataType "Date" a DateTime, NullDefault.DateTimeDefault when empty, the text when no date.</summary>
		public object Value
		{
			get
			{
				DateTime date;
				if (DataType != "Date")
					return Text;
				return Text == "" ? NullDefault.DateTimeDefault : DateTime.TryParse(Text, out date) ? date : (object)Text;
			}
			set { Text = ControlTree.Show(value); }
		}

		/// <summary>Renders unindented: in a text area an indent would add to the text.</summary>
		protected override void Render(HtmlTextWriter writer)
		{
			base.Render(new HtmlTextWriter(writer.InnerWriter));
			if (LookupCommand != null)
				writer.Write("<input type=\"button\" value=\"...\" onclick=\"{0}\"/>", Page.ClientScript.GetPostBackEventReference(this, ""));
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (Command != null)
				ControlTree.AppletOf(this).FireEvent(Command, ClientID);
		}

		/// <summary>Fires LookupCommand with this box as source.</summary>
		public void RaisePostBackEvent(string argument) { ControlTree.AppletOf(this).FireEvent(LookupCommand, ClientID); }
	}

	/// <summary>A check box; its value is Checked.</summary>
	public class CheckBox : System.Web.UI.WebControls.CheckBox, IValueControl
	{
		/// <summary>The component path shown and edited.</summary>
		public string Bind { get; set; }
		/// <summary>Whether it is ticked.</summary>
		public object Value { get { return Checked; } set { Checked = Convert.ToBoolean(value); } }
	}

	/// <summary>A text to read.</summary>
	public class Label : System.Web.UI.WebControls.Label, IValueControl
	{
		/// <summary>The component path shown.</summary>
		public string Bind { get; set; }
		/// <summary>The text.</summary>
		public object Value { get { return Text; } set { Text = ControlTree.Show(value); } }
	}

	/// <summary>A text box of several lines.</summary>
	public class HTMLComments : EditBox
	{
		/// <summary>An empty box of several lines.</summary>
		public HTMLComments() { TextMode = TextBoxMode.MultiLine; }
	}

	/// <summary>A button that fires applet method Command.</summary>
	public class Button : System.Web.UI.WebControls.Button
	{
		/// <summary>The applet method fired on click.</summary>
		public new string Command { get; set; }

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			ControlTree.AppletOf(this).FireEvent(Command, ClientID);
		}
	}

	/// <summary>A link that fires applet method Command, or runs ClickCommand when set.</summary>
	public class TextButton : LinkButton
	{
		/// <summary>The applet method fired on click.</summary>
		public new string Command { get; set; }
		/// <summary>The zoom run on click instead of Command.</summary>
		public CmdZoom ClickCommand { get { return (CmdZoom)ViewState["ClickCommand"]; } set { ViewState["ClickCommand"] = value; } }

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			VisualApplet applet = ControlTree.AppletOf(this);
			if (ClickCommand != null)
				applet.Run(() => ClickCommand.Execute(applet));
			else if (Command != null)
				applet.FireEvent(Command, ClientID);
		}
	}

	/// <summary>A bar of buttons.</summary>
	public class NavigationBar : Panel { }

	/// <summary>A group of controls.</summary>
	public class GroupBox : Panel { }

	/// <summary>The place of a search grid.</summary>
	public class SearchGridLayout : Panel { }

	/// <summary>A naming container that loads the .ascx Src, or hosts child applet Moniker, bound to Bind, and shows its view.</summary>
	public class UserControlContainer : Control, INamingContainer
	{
		/// <summary>The user control to show.</summary>
		public string Src { get; set; }
		/// <summary>The child applet to host.</summary>
		public string Moniker { get; set; }
		/// <summary>The owner's component path of the child's selection.</summary>
		public string Bind { get; set; }
		internal VisualApplet Child;

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			if (Moniker != null)
			{
				Child = ControlTree.AppletOf(Parent).Host(Moniker, Bind);
				Src = Child.VContext.Page.Path;
			}
			if (Src != null)
				ControlTree.Load(this, Src);
		}
	}

	/// <summary>Tabs: a header link a TabPage, then the tab that has content.</summary>
	[ParseChildren(false)]
	public class TabPane : WebControl
	{
		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

		protected override void AddParsedSubObject(object obj)
		{
			if (obj is TabPage)
				base.AddParsedSubObject(obj);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			foreach (TabPage tab in Controls)
				writer.Write("<a class=\"tab\" href=\"{0}\">{1}</a> ", Page.ClientScript.GetPostBackClientHyperlink(tab, ""), HttpUtility.HtmlEncode(tab.Text));
			base.RenderContents(writer);
		}
	}

	/// <summary>A tab: its header fires Method with args [ID] on applet AppletId; LoadContent shows an .ascx, kept across postbacks.</summary>
	public class TabPage : Control, INamingContainer, IPostBackEventHandler
	{
		/// <summary>The header's text.</summary>
		public string Text { get; set; }
		/// <summary>The applet method fired by the header.</summary>
		public string Method { get; set; }
		/// <summary>The instance id of the applet the header fires on.</summary>
		public string AppletId { get { return (string)ViewState["AppletId"]; } set { ViewState["AppletId"] = value; } }

		/// <summary>Shows url in this tab and empties the others.</summary>
		public Result LoadContent(string url)
		{
			foreach (TabPage tab in Parent.Controls)
			{
				tab.Controls.Clear();
				tab.ViewState["Url"] = null;
			}
			ViewState["Url"] = url;
			ControlTree.Load(this, url);
			return Result.Success;
		}

		protected override void LoadViewState(object savedState)
		{
			base.LoadViewState(savedState);
			if (ViewState["Url"] != null)
				ControlTree.Load(this, (string)ViewState["Url"]);
		}

		/// <summary>Fires Method with args [ID] and the pane as source.</summary>
		public void RaisePostBackEvent(string argument) { AppletContext.Current.Applets[AppletId].FireEvent(Method, Parent.ClientID, ID); }
	}

	/// <summary>Lists and uploads the files of web/Attachments/&lt;Bind value&gt;/, once the value is a saved key.</summary>
	public class AttachmentsCtl : WebControl
	{
		/// <summary>The component path of the key that names the folder.</summary>
		public string Bind { get; set; }

		/// <summary>The folder's URL; null until the value is a saved key.</summary>
		string Url
		{
			get
			{
				object key = ControlTree.AppletOf(this).GetComponentProperty(Bind);
				return key is int && (int)key > 1 ? "~/Attachments/" + key + "/" : null;
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Page.Form.Enctype = "multipart/form-data";
			HttpPostedFile file = Page.Request.Files[UniqueID];
			if (Url != null && file != null && file.ContentLength > 0)
			{
				Directory.CreateDirectory(Page.Server.MapPath(Url));
				file.SaveAs(Page.Server.MapPath(Url + Path.GetFileName(file.FileName)));
			}
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			if (Url == null)
				return;
			string folder = Page.Server.MapPath(Url);
			foreach (string name in Directory.Exists(folder) ? Directory.GetFiles(folder).Select(Path.GetFileName) : new string[0])
				writer.Write("<a href=\"{0}\">{1}</a><br/>", ResolveUrl(Url + HttpUtility.UrlPathEncode(name)), HttpUtility.HtmlEncode(name));
			writer.Write("<input type=\"file\" name=\"{0}\"/> <input type=\"submit\" value=\"Upload\"/>", UniqueID);
		}
	}
}
