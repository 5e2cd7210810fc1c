using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.IO;
using MELDEVO.Controls.Tree;

namespace MELDEVO.Language
{
	/// <summary>
	/// Member names are used as XML attribute names in language files, so renaming one changes the
	/// file format.
	/// </summary>
	public enum ControlKind
	{
		Text
		, ToolTip
	}

	/// <summary>
	/// All state is static and shared by every caller, and no member locks it.
	/// </summary>
	public class LangMan
	{		
		private static bool			_writeMode		= false;
		private static XmlDocument	_doc;
		private static string		_currentForm	= "";
		private static string		_currentGUILanguage;
		private static string		_currentFont;
		private static string		_currentProject;
		private static List<Control>                _openForms	  = new List<Control>();
		private static Dictionary<string, string>   _languageList = new Dictionary<string,string>();

        /// <summary>
        /// Returns or sets whether GUI language or messages will be created or read.
        /// </summary>
        public static bool WriteMode
        {
            get { return _writeMode; }
            set { _writeMode = value; }
        }

        /// <summary>
        /// Sets the current form by form name.
        /// </summary>
        public static string FormName
        {
            // Sets the scope for lookups made outside TranslateForm, which overwrites it.
            set { _currentForm = value; }
        }

        /// <summary>
        /// Returns the current used language.
        /// </summary>
        public static string Language
        {
            get { return _currentGUILanguage; }
        }

        /// <summary>
        /// Adds a form or control to the list of the opened and for language translation collected forms or controls.
        /// </summary>
        public static void Attach( Control control )
        {
			// Removing first keeps one entry per control and moves a re-attached control to the
			// end of the translation order.
			if( _openForms.Contains( control ) )
			{
				_openForms.Remove( control );
			}

            _openForms.Add( control );
        }


        /// <summary>
        /// Removes a form or control from the list of the opened language translation forms or controls.
        /// </summary>
        public static void Detach( Control control )
        {
            _openForms.Remove( control );
        }

        /// <summary>
        /// Initializes the Language Manager with a Project and a default language. The function also
        /// checks the application folder for pattern conform language files.<br/ >
		/// You need to call this function once per program execution!
        /// </summary>
        /// <param name="p_project">Your project, sub-project or component name.</param>
        /// <param name="p_language">Your default language. This is useful if no valid language file is found.</param>
        /// <param name="p_appPath">Your application startup directory.</param>
        /// <param name="p_langFileFilter">The namepattern to search for in the startup folder. <br />
        /// e.g.: p_langFileFilter = "*_Language.lang"</param>
        public static void Init(string p_project, string p_language, string p_appPath, string p_langFileFilter)
        {
            string[] files = Directory.GetFiles(p_appPath, p_langFileFilter);
            _languageList.Clear();
            if (files.Length > 0)
            {
                XmlDocument doc;
                string key;
                foreach (string file in files)
                {
                    doc = new XmlDocument();
                    // With no resolver, Load does not fetch external DTDs or entities the file
                    // refers to.
                    doc.XmlResolver = null;
                    key = String.Empty;
                    try
                    {
                        doc.Load( file );
						// FirstChild is expected to be the XML declaration, so the root element is
						// its next sibling. A file without a declaration fails here and is
						// reported as corrupt.
						key = doc.FirstChild.NextSibling.Attributes[ "Language" ].Value;
                    }
                    catch
                    {
                        MessageBox.Show( "The language file '" + file + "' is corrupt and could not be loaded!" );
                        continue;
                    }
                    // Languages are keyed by the root's Language attribute, not by file name. For
                    // duplicates the file returned first by GetFiles is kept.
                    if( _languageList.ContainsKey( key ) )
                    {
                        MessageBox.Show( "There is more than one language file for the language " + key + ".\r\nOnly the first file is loaded!" );
                    }
                    else
                    {
                        _languageList.Add( key, file );
                    }
                }
            }
            // This replaces any loaded document with an empty one for the project, so a language
            // file has to be loaded after Init.
            Init(p_project, p_language);
        }

		/// <summary>
		/// Initializes the Language Manager with a Project and a default language.<br />
		/// You need to call this function once per program execution!<br />
		/// Generally you call this function once at startup to set project and default language data.
		/// </summary>
		public static void Init(string project, string language)
		{
			_doc							= new XmlDocument();
			// The declaration names UTF-16, and Save takes the file encoding from the declaration.
			XmlDeclaration xmlDeclaration	= _doc.CreateXmlDeclaration("1.0", Encoding.Unicode.WebName, null);
			_doc.AppendChild( xmlDeclaration );
		
			// The project name becomes the root element's tag, so it must be a valid XML name, and
			// such names hold no spaces.
			if( project.IndexOf( ' ' ) >= 0 )
			{
				MessageBox.Show( null, "The project name contains spaces!", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1 );
			}

			XmlElement projectElement = _doc.CreateElement( project );
			projectElement.SetAttribute( "Language", language );

			_doc.AppendChild( projectElement );	
			
			_currentProject				= project;
			_currentGUILanguage			= language;
		}

        /// <summary>
        /// Returns the Language attribute values collected by Init, not file names.
        /// </summary>
        public static string[] GetLanguageList()
        {
            List<string> lst = new List<string>();
            foreach (KeyValuePair<string, string> p in _languageList)
            {
                lst.Add(p.Key);
            }
            return lst.ToArray();
        }
        /// <summary>
        /// Loads any path without consulting the language list and leaves _currentFont unchanged.
        /// </summary>
        public static void LoadLanguageFileByFilename(string name)
        {
            _doc = new XmlDocument();
            _doc.XmlResolver = null;
            _doc.Load(name);

            // Same layout rule as in Init, but here a file that breaks it throws to the caller.
            _currentProject = _doc.FirstChild.NextSibling.Name;
            _currentGUILanguage = _doc.FirstChild.NextSibling.Attributes["Language"].Value;
        }
		/// <summary>
		/// Reads a given language file and loads it to the working structure.
		/// </summary>
		public static void LoadLanguageFile(string name)
		{
            _doc = new XmlDocument();
            _doc.XmlResolver = null;
            string filename = "";
            // TryGetValue sets filename to null for an unknown language, overwriting the empty
            // initial value.
            _languageList.TryGetValue( name, out filename );
            if (filename != null || _languageList.Count > 0)
			{
                // For an unknown language the first enumerated entry is used instead, so a
                // requested language only takes effect if it has a file.
                if( filename == null && _languageList.Count > 0)
                {
                    foreach (KeyValuePair<string, string> p in _languageList)
                    {
                        filename = p.Value;
                        break;
                    }
                }
                try
				{
                    _doc.Load(filename);
					// A file that breaks the declaration-then-root layout ends in the syntax error
					// message below.
					_currentProject		= _doc.FirstChild.NextSibling.Name;
					_currentGUILanguage	= _doc.FirstChild.NextSibling.Attributes[ "Language" ].Value;
					XmlNode fontNode	= _doc.FirstChild.NextSibling.Attributes[ "Font" ];
					if( fontNode != null )
					{
						_currentFont	= fontNode.Value;
					}
					else
					{
						// Files without a Font attribute get this face, and SetFont applies
						// _currentFont to every translated control.
						_currentFont	= "Microsoft Sans Serif";
					}
				}
                catch (Exception)
                {
                    MessageBox.Show("Syntax error in language file!");
				}
			}
			else
			{
				MessageBox.Show( "Language file not found!" );
			}
		}

		/// <summary>
		/// Saves the current translation to disk.
		/// </summary>
		public static void SaveLanguageFile(string name)
		{
			// Writes whatever _doc holds; in write mode that is the recorded texts.
			_doc.Save( name );
		}

		/// <summary>
		/// Tranlates all opened forms.
		/// </summary>
		public static void TranslateAllOpenForms()
		{
			// Attach or Detach must not run during this loop, because changing the list inside
			// foreach throws InvalidOperationException.
			foreach( Control openForm in _openForms )
			{
                TranslateForm( openForm );
			}
		}

		/// <summary>
		/// Sets the form name and starts the controls translation of the first level controls.
		/// </summary>
		public static void TranslateForm( Control control )
		{
			// All lookups for the form's controls are scoped to the element named after the form,
			// so the form needs a non-empty Name.
			_currentForm = control.Name;
			TranslateControlOfForm( control, null );
		}

		/// <summary>
		/// In write mode empty headers are skipped; in read mode a header without a stored Text
		/// keeps its text.
		/// </summary>
		private static void TranslateListViewHeaders( int p_index, ColumnHeader p_header, XmlNode p_parentNode )
		{
			if( _writeMode )
			{
				string text = p_header.Text;
				if( text != "" )
				{
					WriteText( p_parentNode, "h" + p_index.ToString(), text );
				}
			}
			else
			{
				// reading mode; ReadHeaderText gives back the key, e.g. h0, when nothing is stored
				string text = ReadHeaderText( p_parentNode, "h" + p_index.ToString() );
				if( text != "h" + p_index.ToString() )
				{
					p_header.Text = text;
				}
			}
		}

        /// <summary>
        /// Returns the text value of a header.
        /// </summary>
        public static string ReadHeaderText( XmlNode p_parentNode, String searchText )
		{
			XmlElement elem = (XmlElement) GetElement( p_parentNode.Name, searchText );	

			if( elem == null )
			{
				return searchText;
			}

			XmlAttributeCollection coll = elem.Attributes;
			string txt					= searchText;
			try
			{
				// The indexer gives null when there is no Text attribute, and the caught exception
				// leaves the key as the result.
				txt						= coll[ "Text" ].Value;
			}
			catch( NullReferenceException )
			{
			}
			return txt;
		}

        /// <summary>
        /// Sets the selected font to the given font.<br />
		/// This is used, to set special language specific fonts if needed.
        /// </summary>
        public static Font SetFont( Font oldFont )
		{
			// Only the face name changes; size, style and unit are taken from the old font.
			return new Font( _currentFont, oldFont.Size, oldFont.Style, oldFont.Unit, 0 );
		}

        /// <summary>
        /// Translates the control of the form.<br />
		/// Sets visible texts plus texts withtin lists or combo boxes.
        /// </summary>
        public static void TranslateControlOfForm( Control control, Control parentControl )
		{	
			// The control's own element is written before its children are visited, because each
			// child looks up its parent's element by name.
			if( _writeMode == true )
			{
				WriteControlsOfForm( control, parentControl );
			}
			else
			{
                ReadControlsOfForm( control, parentControl);
			}

			control.Font				= SetFont( control.Font );

			// MenuStrip items are not child controls; they are translated through the Menu section
			// by item name, not through the form's element.
			MenuStrip menu = control as MenuStrip;
			if( menu != null )
			{
                foreach( ToolStripItem item in menu.Items )
				{
					item.Font				= SetFont( item.Font );
                    TranslateToolStripItem(item);
				}
			}
			else
			{
				foreach( Control cont in control.Controls )
				{					
					TranslateControlOfForm( cont, control );
				}
			}

			// Exact type comparison, so controls derived from ListView are not handled here.
			if( control.GetType() == typeof( ListView ) )
			{
				ListView listView = control as ListView;
				XmlNode parent = null;

				if( parentControl != null )
				{
					parent = GetElement( _currentForm, parentControl.Name );
				}

				// Headers are only handled for a named list whose parent has an element in the
				// current form.
				if( parent != null && listView.Name != "" )
				{
					// get or create listView node
					XmlElement thisList = (XmlElement)GetElement( _currentForm, listView.Name );
					if( thisList == null )
					{
						CreateElement( ref thisList, listView.Name );
					}

					// insert listView node into document
					parent.AppendChild( thisList );
			
					// insert the header headers and translations
					int index = 0;
                    foreach (ColumnHeader heading in listView.Columns)
                    {
                        // Headers are keyed by column index, e.g. the third column is stored as
                        // h2, so reordering columns changes which text each one gets.
                        TranslateListViewHeaders( index++, heading, thisList );
					}
				}
			}
        }


        /// <summary>
        /// Translates the toolstrip items recursively.
        /// </summary>
        private static void TranslateToolStripItem(ToolStripItem item)
        {
            // Named items get the Menu-section translation, keyed by the item's Name. Write mode
            // records the item's text as that translation; an item without one keeps its text.
            if (item.Name != "")
            {
                string text = _writeMode ? WriteText(item.Name, "Menu", item.Text) : ReadText(item.Name, "Menu");
                if (text != item.Name)
                {
                    item.Text = text;
                }
            }

            ToolStripMenuItem menuItem = item as ToolStripMenuItem;
            if (menuItem != null)
            {
                // Recursion covers nested drop-downs of any depth.
                foreach (ToolStripItem subMenuItem in menuItem.DropDownItems)
                {
                    TranslateToolStripItem(subMenuItem);
                }
            }
        }

		/// <summary>
		/// Writes controls of a form to the language document including listviews with external headers.
		/// </summary>
        private static void WriteControlsOfForm( Control control, Control parentControl )
		{
			XmlNode parent					= null;

			if( parentControl == null )
			{
				// A control without a parent is the form itself, so its element goes directly
				// under the project root.
				parent						= _doc.FirstChild.NextSibling;
			}
			else
			{
                // Children of an unnamed container are not recorded, since no element exists to
                // hold them.
                if (parentControl.Name == "")
                    return;

				// get or create parent node
				parent						= GetElement( _currentForm, parentControl.Name );
			}

			// Also reached when the parent's own element was never written, e.g. below an unnamed
			// container higher up. An unnamed control has no element name and is not recorded.
			if( parent == null || control.Name == "" )
			{
				return;
			}

			XmlElement controlElement		= null;
			string controlType				= control.GetType().ToString();

			// Cases match exact full type names, so derived controls fall through to the default
			// case.
			switch( controlType )
			{
				case "System.Windows.Forms.ListBox":
					ListBox listBoxItems		= (ListBox) control;
					CreateCollectionAttributes( listBoxItems.Items, control.Name, ref controlElement );
					// An empty list creates no element, so nothing is appended.
					if( controlElement != null )
					{
						parent.AppendChild( controlElement );
					}
					break;
				case "System.Windows.Forms.ComboBox":
					ComboBox comboBoxItems		= (ComboBox) control;
					CreateCollectionAttributes( comboBoxItems.Items, control.Name, ref controlElement );
					if( controlElement != null )
					{
						parent.AppendChild( controlElement );
					}

					break;
				case "System.Windows.Forms.DomainUpDown":
					DomainUpDown domainUpDown	= (DomainUpDown) control;

					CreateCollectionAttributes( domainUpDown.Items, control.Name, ref controlElement );

					if( controlElement == null )
					{
						CreateElement( ref controlElement, control.Name );
					}

					if( control.Text.Trim() != "" )
					{
						// only non-empty strings
						controlElement.SetAttribute( "Text", control.Text );
					}
						
					if( controlElement != null )
					{
						parent.AppendChild( controlElement );
					}
					break;
				case "MELDEVO.Controls.Tree.TreeViewAdv":
					TreeViewAdv treeView		= control as TreeViewAdv;

					if( treeView == null )
					{
						break;
					}

					CreateElement( ref controlElement, treeView.Name );

					foreach( TreeColumn headerCol in treeView.Columns )
					{
						// Column names become attribute names and must be valid XML names; the
						// column text is the value.
						controlElement.SetAttribute( headerCol.Name, headerCol.Text );
					}

					parent.AppendChild( controlElement );
					break;
				// Scroll bars have no text to translate.
				case "System.Windows.Forms.VScrollBar":
				case "System.Windows.Forms.HScrollBar":
					break;
				default:
					string name					= control.Name;
					string text					= control.Text;
					if( name != "" )
					{
						WriteText( parent, name, text );
					}
					break;
			}
        }

		private static void WriteText( XmlNode node, String name, String Text )
		{
			// An existing element under the node is reused; AppendChild then moves it to the
			// node's end rather than adding a copy.
			XmlElement element				= (XmlElement) GetElement( node.Name, name );

			if( element == null )
			{
				// A new element, not one of that name elsewhere in the form, e.g. another list's h0.
				element					= _doc.CreateElement( name );
			}

			// Whitespace-only text still creates the element but leaves out Text, so reading later
			// keeps the control's current text.
			if( Text.Trim() != "" )
			{
				// only non-empty strings
				element.SetAttribute( "Text", Text );
			}

			if( element != null )
			{
				node.AppendChild( element );
			}
		}

		/// <summary>
		/// Finds the given controls and tries to set their texts.
		/// </summary>
        private static void ReadControlsOfForm( Control control, Control parentControl )
		{
			string controlType				= control.GetType().ToString();

			switch( controlType )
			{
				case "System.Windows.Forms.ListBox":
					// The selection is restored after the refill. The translated list must have
					// more items than the saved index, or setting it throws
					// ArgumentOutOfRangeException; -1 for no selection always restores.
					int selIndex			= ((ListBox) control).SelectedIndex;
					FillListControl( ((ListBox) control).Items, control.Name );
					((ListBox) control).SelectedIndex = selIndex;
					break;
				case "System.Windows.Forms.ComboBox":
					selIndex				= ((ComboBox) control).SelectedIndex;
					FillListControl( ((ComboBox) control).Items, control.Name );
					((ComboBox) control).SelectedIndex = selIndex;
					break;
				case "System.Windows.Forms.DomainUpDown":
					FillUpDownControl( ((DomainUpDown) control).Items, control.Name );
					string text = ReadControlText( control.Name, ControlKind.Text );
					// The sentinel means no element or no Text attribute, and the current text is
					// then kept.
					if( text != "___NOT FOUND___" )
					{
						// only non null values
						control.Text = text;
					}
					break;
				case "MELDEVO.Controls.Tree.TreeViewAdv":
					TreeViewAdv treeView	= control as TreeViewAdv;

					if( treeView == null )
					{
						break;
					}

					XmlElement elementH		= (XmlElement) GetElement( _currentForm, treeView.Name );

					// A tree without a stored element keeps all its column texts, and columns
					// missing from the element keep theirs.
					if( elementH == null )
					{
						break;
					}

					// for each column, do the translation
					foreach( TreeColumn col in treeView.Columns )
					{
						XmlAttribute selColumn = elementH.GetAttributeNode( col.Name );
						if( selColumn != null )
						{
							col.Text		= selColumn.Value;
						}
					}

					break;
				case "System.Windows.Forms.VScrollBar":
				case "System.Windows.Forms.HScrollBar":
					break;
				default:
					if( control.Name != "" )
					{
						string buttonText		= ReadControlText( control.Name, ControlKind.Text );
						if( buttonText != "___NOT FOUND___" )
						{
							// only non null values
							control.Text = buttonText;
						}
					}
					break;
			}
		}

		/// <summary>
		/// Creates xml attributes with the help of an ICollection object.
		/// </summary>
		private static void CreateCollectionAttributes( ICollection col, string elName, ref XmlElement element )
		{
			if( col.Count > 0 )
			{
				if( element == null )
				{
					CreateElement( ref element, elName );
				}

				// loop through the collection and create one attribute at a time
				int count	= 0;
				foreach( object item in col )
				{
					// Items are cast to string, so lists holding other objects throw
					// InvalidCastException. Attribute names run Item0, Item1, and so on.
					element.SetAttribute( "Item" + count, (string) item );
					count++;
				}
			}
		}


        /// <summary>
        /// Loads any node child data into a given DomainUpDown control
        /// </summary>
        /// <param name="col">The control´s items collection</param>
        /// <param name="controlName">The control name</param>
        private static void FillUpDownControl(DomainUpDown.DomainUpDownItemCollection col, String controlName)
        {
            // selected element from list is part of it
            XmlElement element = (XmlElement)GetElement(_currentForm, controlName);

            if (element != null)
            {
                // Same clearing rule as in FillListControl; the Text attribute holds the control's
                // text, which ReadControlsOfForm sets, and is not an item.
                int textAttr = element.HasAttribute("Text") ? 1 : 0;
                if (element.GetAttributeNode("ToolTip") != null)
                {
                    // to avoid adding again the old values,
                    // if the list is not empty, remove attribute
                    if (element.Attributes.Count > 1 + textAttr)
                    {
                        col.Clear();
                    }
                }
                else
                {
                    if (element.Attributes.Count > textAttr)
                    {
                        col.Clear();
                    }
                }

                // one ListItem = one Attribute
                foreach (XmlAttribute attr in element.Attributes)
                {
                    if (attr.Name != "ToolTip" && attr.Name != "Text")
                    {
                        col.Add(attr.Value);
                    }
                }
            }
        }


		/// <summary>
        /// Loads any node child data into a given list
		/// </summary>
        /// <param name="col">The control´s items collection</param>
        /// <param name="controlName">The control name</param>
        private static void FillListControl( IList col, string controlName )
		{
			// selected element from list is part of it
			XmlElement element				= (XmlElement) GetElement( _currentForm, controlName );
			
			if( element != null )
			{
				// An element holding only a ToolTip attribute leaves the existing items in place,
				// e.g. {ToolTip} keeps them while {ToolTip, Item0} replaces them.
				if( element.GetAttributeNode( "ToolTip" ) != null )
				{
					// to avoid adding again the old values,
					// if the list is not empty, remove attribute
					if( element.Attributes.Count > 1 )
					{
						col.Clear();
					}
				}
				else
				{
					if( element.Attributes.Count > 0 )
					{
						col.Clear();
					}
				}
				// one ListItem = one Attribute
				foreach( XmlAttribute attr in element.Attributes )
				{
					// Every attribute other than ToolTip becomes an item, in the order the
					// attributes appear in the file, so original item objects are replaced by
					// strings.
					if( attr.Name != "ToolTip" )
					{
						col.Add( attr.Value );
					}
				}
			}
		}

		/// <summary>
		/// Writes given text as source text with the project name as apdix.
		/// </summary>
		public static void WriteMessageText( string reference )
		{
			// Messages live in one section directly under the project root, shared by all forms.
			XmlElement mainElement			= (XmlElement) GetElement( _currentProject, "Messages" );
			
			if( mainElement == null )
			{
				CreateElement( ref mainElement, "Messages" );
				XmlElement root				= (XmlElement) _doc.FirstChild.NextSibling;
				root.AppendChild( mainElement );
			}

			// holt das Dokumentenelement
			XmlElement element				= (XmlElement) GetMessageNode( reference );

			if( element == null )
			{
				// True only for a new, detached msg element. No entry is added when any child of
				// Messages already has the reference as any attribute value.
				bool created				= CreateReferenceElement( ref element, "Messages", reference, "msg" );

				if( created == true )
				{
					// A new entry starts with the source text as its own translation, so the
					// written file serves as a template to translate.
					element.SetAttribute( "reference", reference );
					element.SetAttribute( "translation", reference );
					mainElement.AppendChild( element );
				}
			}
			else
			{
				XmlAttribute translation	= element.GetAttributeNode( "translation" );				
				// In write mode the stored translation is reset to the source text.
				translation.Value			= reference;
			}
		}

		/// <summary>
		/// Writes given text as source text with title as special translated caption item.
		/// </summary>
		public static void WriteMessageText( string reference, string caption )
		{
			XmlElement mainElement			= (XmlElement) GetElement( _currentProject, "Messages" );
			
			if( mainElement == null )
			{
				CreateElement( ref mainElement, "Messages" );
				XmlElement root				= (XmlElement) _doc.FirstChild.NextSibling;
				root.AppendChild( mainElement );
			}

			// holt das Dokumentenelement
			XmlElement element				= (XmlElement) GetMessageNode( reference );

			if( element == null )
			{
				bool created				= CreateReferenceElement( ref element, "Messages", reference, "msg" );

				if( created == true )
				{
					element.SetAttribute( "reference", reference );
					element.SetAttribute( "translation", reference );
					element.SetAttribute( "translatedCaption", caption );
					mainElement.AppendChild( element );
				}
			}
			else
			{
				XmlAttribute translation	= element.GetAttributeNode( "translation" );
			
				translation.Value			= reference;
				// An entry first recorded without a caption gets the attribute here.
				element.SetAttribute( "translatedCaption", caption );
			}
		}

		/// <summary>
		/// Gets the translated message text in current project or the search text itself.
		/// </summary>
		public static string GetMessageText( string searchText )
		{
			string text						= "";
            string caption					= "";

			// An empty search text returns an empty string without a lookup; an unmatched one
			// comes back unchanged.
			if( searchText != "" )
			{
				GetMessageValues( searchText, out text, out caption );
			}

			return text;
		}


		/// <summary>
		/// Gets the translated text and caption of the message for a given reference.
		/// </summary>
		public static bool GetMessageValues( string searchText, out string text, out string caption )
		{
			XmlElement messageTree			= (XmlElement) GetElement( _currentProject, "Messages" );

			text							= searchText;
			caption							= "";

			if( messageTree != null )
			{
				XmlNodeList nodes		    = messageTree.ChildNodes;
				foreach( XmlNode node in nodes )
				{
					// Every child of Messages is cast to XmlElement, so comments or text nodes
					// there throw InvalidCastException.
					XmlElement element		= (XmlElement) node;
					string refAttr          = element.GetAttribute( "reference" );
					if( refAttr == searchText  )
					{
						// GetAttribute gives an empty string for a missing attribute, so a match
						// without translatedCaption yields an empty caption.
						text				= element.GetAttribute( "translation" );
						caption				= element.GetAttribute( "translatedCaption" );
						return true;
					}
				}
			}

			return false;
		}


		/// <summary>
		/// Gets the message node, or the node in the given section, for a given reference.
		/// </summary>
		private static XmlNode GetMessageNode( string searchText, string section = "Messages" )
		{
			XmlElement messageTree			= (XmlElement) GetElement( _currentProject, section );

			if( messageTree != null )
			{
				XmlNodeList nodes		    = messageTree.ChildNodes;
				foreach( XmlNode node in nodes )
				{
					XmlElement element		= (XmlElement) node;
					string refAttr          = element.GetAttribute( "reference" );
					if( refAttr == searchText  )
					{
						return node;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Writes or Translates a given string for a given section.
		/// </summary>
		public static string TranslateText( string reference, string section )
		{
			if( _writeMode )
			{
				// Write mode records the text and returns it unchanged, so the UI shows source
				// texts while recording.
				return WriteText( reference, section );
			}
			else
			{
				return ReadText( reference, section );
			}
		}

		/// <summary>
		/// Writes a given string for a given section, with text as its translation where given
		/// (a menu item's text for its name).
		/// </summary>
		public static string WriteText( string reference, string section, string text = null )
		{
			XmlElement mainElement			= (XmlElement) GetElement( _currentProject, section );
			
			if( mainElement == null )
			{
				CreateElement( ref mainElement, section );
				XmlElement root				= (XmlElement) _doc.FirstChild.NextSibling;
				root.AppendChild( mainElement );
			}

			// holt das Dokumentenelement
			XmlElement element				= (XmlElement) GetMessageNode( reference, section );

			if( element == null )
			{
				bool created				= CreateReferenceElement( ref element, section, reference, "txt" );
				if( created == true )
				{
					element.SetAttribute( "reference", reference );
					element.SetAttribute( "translation", text ?? reference );
					mainElement.AppendChild( element );
				}
			}
			else
			{
				XmlAttribute translation	= element.GetAttributeNode( "translation" );				
				translation.Value			= text ?? reference;
			}	
		
			return reference;
		}

		/// <summary>
		/// Reads the translation for a given string and a given section.
		/// </summary>
		public static string ReadText( string searchText, string section )
		{
            XmlElement elem                 = (XmlElement) GetElement( _currentProject, section );
            string txt                      = searchText;

            if (elem != null)
			{
				XmlNodeList nodes		    = elem.ChildNodes;
				foreach( XmlNode node in nodes )
				{
					// Children of the section are cast to XmlElement as well, so they must all be
					// elements.
					XmlElement element		= (XmlElement) node;
					string refAttr          = element.GetAttribute( "reference" );
					if( refAttr == searchText  )
					{
	                    // The first matching reference wins; without one the search text is
	                    // returned.
	                    txt      = element.GetAttribute( "translation" );
						break;
					}
				}
			}

            return txt;
        }

        /// <summary>
        /// Returns the language file as xml.
        /// </summary>
        public static string GetXMLString()
        {
            return _doc.OuterXml;
        }

		/// <summary>
		/// Gets the first xml element with a specific key.
		/// </summary>
		private static XmlNode GetElement( string root, string key )
		{
            // Lookups before any Init or load find nothing instead of throwing.
            if (_doc == null)
                return null;

			// GetElementsByTagName returns matches in document order, so with duplicate tag names
			// inside one form the first one wins. Control names therefore act as keys and should
			// be unique per form.
			XmlNodeList nodes				= _doc.GetElementsByTagName( key );
			foreach( XmlNode element in nodes )
			{
				if( IsNodeInSubtree( root, element ) == true )
				{
					return element;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the root xml element if one of its children has an attribute value equal to the given value.
		/// </summary>
		private static XmlNode GetElementByAttribute( string root, string name )
		{
			XmlNode parent					= GetElement( root, root );

			if( parent != null )
			{
				XmlNodeList childNodes		= parent.ChildNodes;

				foreach( XmlNode node in childNodes )
				{
					XmlElement element		= (XmlElement) node;

					XmlAttributeCollection coll = element.Attributes;

					foreach( XmlAttribute attr in coll )
					{
						if( attr.Value.Equals( name ) )
						{
							return parent;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the xml element with the given name in the current form or creates a new one.
		/// </summary>
		private static void CreateElement( ref XmlElement element, string name )
		{
			// An element of that name already in the current form is reused. A new one is created
			// detached, and the caller must append it.
			element							= (XmlElement) GetElement( _currentForm, name );

			if( element == null )
			{
				try
				{
					element					= _doc.CreateElement( name );
				}
				catch( Exception )
				{
					// nothing to do on exception
					element					= null;
				}
			}
		}

		/// <summary>
		/// Creates a new xml element if it doesn't already exist in the given root.
		/// </summary>
		private static bool CreateReferenceElement( ref XmlElement element, string root, string reference, string name )
		{
			element							= (XmlElement) GetElementByAttribute( root, reference );

			if( element == null )
			{				
				element						= _doc.CreateElement( name );
				return true;
			}

			return false;
		}

		/// <summary>
		/// Tests whether a given node or one of its ancestors has a name that is equal to the given root name.
		/// </summary>
		private static bool IsNodeInSubtree( string root, XmlNode node )
		{
			XmlNode parent					= node.ParentNode;

			// Only tag names are compared, so any ancestor with the root's name counts, not one
			// specific element.
			if( node.Name == root || parent.Name == root )
			{
				return true;
			}
			
			// The climb stops at the element named _currentProject, so that name must match the
			// document's root element. Otherwise the walk passes the root, reaches the document
			// node, and ParentNode becomes null there.
			if( node.Name == _currentProject || parent.Name == _currentProject )
			{
				return false;
			}

			return IsNodeInSubtree( root, parent );
		}

		/// <summary>
		/// Gets text stored in a control attribute.
		/// </summary>
		private static string ReadControlText( string key, ControlKind kind )
		{
			XmlElement elem					= (XmlElement) GetElement( _currentForm, key );
			if( elem == null )
			{
                return "___NOT FOUND___";
			}
			
            XmlAttributeCollection coll		= elem.Attributes;

            string txt						= "___NOT FOUND___";
			try
			{
				// The enum member name is the attribute name, e.g. ControlKind.Text reads the Text
				// attribute. A missing attribute throws NullReferenceException here and the
				// sentinel is kept.
				txt							= coll[ kind.ToString() ].Value;
			}
			catch( NullReferenceException )
			{
			}
			return txt;
        }
    }
}
