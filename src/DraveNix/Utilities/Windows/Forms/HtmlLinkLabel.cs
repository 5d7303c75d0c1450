/*
 * A LinkLabel built from the Html property. Setting Html parses the string as XML content under a
 * throwaway root and concatenates the inner text of each top-level node into Text. Each top-level
 * "a" element becomes a Link over its own text span, with href as LinkData, name as Name and title
 * as Description. If the string is not well-formed XML, the raw string is shown as plain text with
 * no links. Text and LinkArea are hidden from the designer and never serialized, since Html drives
 * them.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml;
using System.Text;

namespace DraveNix.Utilities.Windows.Forms
{
	/// <summary>
	/// 限定的なHTML コードをサポートする<see cref="LinkLabel"/>を表す。
	/// </summary>
	/// <remarks>
	/// 全てのHTMLタグには対応しておりません。
	/// </remarks>
	[DefaultBindingProperty("Html")]
	[DefaultProperty("Html")]
	[DesignerCategory("Code")]
	public class HtmlLinkLabel : LinkLabel
	{
		#region フィールド
		/// <summary>
		/// Raw markup as last assigned; null is stored as an empty string.
		/// </summary>
		private string html;
		#endregion


		#region プロパティ

		/// <summary>
		/// リンクを表示するためのテキストを取得、設定する。
		/// </summary>
		[AppearanceWinFormsCategory]
		[Description("リンクを表示するためのテキストを表示する。")]
		[Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
		[SettingsBindable(true)]
		[Localizable(true)]
		public string Html
		{
			get
			{
				return this.html;
			}
			set
			{
				// All parsing happens in SetHtml, so assigning Html also rewrites Text and Links.
				this.SetHtml(value);
			}
		}

		/// <summary>
		/// 親クラスのプロパティで指定したものと違った挙動をするので非表示にする。
		/// とは言え、これがないのも不便である。
		/// </summary>
		[Localizable(false)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		/// <summary>
		/// 親クラスのプロパティで指定したものと違った挙動をするので非表示にする。
		/// </summary>
		[Localizable(false)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new LinkArea LinkArea
		{
			get
			{
				return base.LinkArea;
			}
			set
			{
				base.LinkArea = value;
			}
		}
		#endregion

		#region メソッド

		private void SetHtml(string html)
		{
			this.html = html ?? string.Empty;

			var text = new StringBuilder();
			var linkList = new List<LinkLabel.Link>();
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				XmlElement rootElement = xmlDocument.CreateElement("dummy");
				xmlDocument.AppendChild(rootElement);
				// The wrapper element lets plain text and several sibling elements parse as one
				// fragment; malformed markup throws XmlException here.
				rootElement.InnerXml = this.Html;
				for (XmlNode xmlNode = rootElement.FirstChild; xmlNode != null; xmlNode = xmlNode.NextSibling)
				{
					string nodeText = xmlNode.InnerText;
					XmlElement xmlElement = xmlNode as XmlElement;
					// Only top-level elements are checked, by case-insensitive name; an "a" nested
					// inside another element contributes its text but no link.
					if (xmlElement != null && xmlElement.Name.ToLowerInvariant() == "a")
					{
						// The start is the length of text gathered so far, so offsets index into
						// the final Text. For example, 'Go <a href="x">here</a>' yields a link at
						// 3 with length 4.
						LinkLabel.Link link = new LinkLabel.Link(text.Length, nodeText.Length);
						// GetAttribute returns an empty string for a missing attribute, so Name
						// and Description end up empty rather than unset.
						string name = xmlElement.GetAttribute("name");
						if (name != null)
						{
							link.Name = name;
						}

						string href = xmlElement.GetAttribute("href");
						link.LinkData = href;

						string title = xmlElement.GetAttribute("title");
						if (title != null)
						{
							link.Description = title;
						}

						linkList.Add(link);
					}

					text.Append(nodeText);
				}
			}
			catch (XmlException)
			{
				// Discards anything collected and shows the stored markup unchanged, with no
				// links.
				text.Clear();
				linkList.Clear();
				text.Append(this.Html);
			}

			this.Text = text.ToString();
			// Links from a previous Html are removed before the newly collected ones are added.
			this.Links.Clear();

			linkList.ForEach(l => this.Links.Add(l));
		}
		#endregion

		#region デザイナ向け

		/// <summary>
		/// デザイナーが <see cref="LinkArea"/> プロパティをシリアライズしないようにする。
		/// </summary>
		/// <returns>常に <see langword="false"/>。</returns>
		private bool ShouldSerializeLinkArea()
		{
			return false;
		}

		/// <summary>
		/// デザイナーが <see cref="Text"/> プロパティをシリアライズしないようにする。
		/// </summary>
		/// <returns>常に <see langword="false"/>。</returns>
		private bool ShouldSerializeText()
		{
			return false;
		}
		#endregion
	}
}
