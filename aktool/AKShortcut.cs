/*
 * Keeps an ordered list of shortcut icon images and shows each one in the property grid as a row
 * labelled ShortcutIcon1, ShortcutIcon2 and so on. Every add, insert, remove or load rebuilds the
 * row list so that the labels and accessor closures match the list positions. Selecting a row
 * parses its number into CurrentIndex and refreshes the document's commands. XML holds one
 * shortcut_icon element per image whose file exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Calrato.Japan.Windows.AcControls.CustomControls;

namespace aktool
{
	public class AKShortcut : AKObjectBase
	{
		public const String SHORTCUT_PROP_LABEL = "ShortcutIcon";
		
		/// <summary>
		/// Zero-based position of the selected grid row in shortcutIconImages, or -1 after
		/// initialize.
		/// </summary>
		public int CurrentIndex { get;set; }
		
		/// <summary>
		/// Every row built by rebuildPropertyInfos uses the single category "Shortcut".
		/// </summary>
		public override Boolean IsOneCategory
		{
			get
			{
				return true;
			}
		}
		
		public List<AcResourceImageProperty> ShortcutIconImages
		{
			get
			{
				return shortcutIconImages;
			}
		}
		
		public int ShortcutIconImagesCount
		{
			get
			{
				return shortcutIconImages.Count;
			}
		}
		
		protected List<AcResourceImageProperty> shortcutIconImages = new List<AcResourceImageProperty>();
		
		public AKShortcut()
		{
			initialize();
		}
		
		/// <summary>
		/// Clears only the images; PropertyInfos keeps its rows until rebuildPropertyInfos runs.
		/// </summary>
		protected void initialize()
		{
			shortcutIconImages.Clear();
			CurrentIndex = -1;
		}
		
        public override void XMLSerialize(XElement element, String baseDirectory, Boolean isProjectXml, AKFileInfos fileInfos)
        {
			for(int i = 0; i < shortcutIconImages.Count; i++)
			{
				AcResourceImageProperty image = shortcutIconImages[i];
				
				// Images whose file does not exist are skipped and produce no element.
				if(File.Exists(image.GetFullPath()) == false)
					continue;
				
				XElement shortcutEle = new XElement("shortcut_icon");
                element.Add(shortcutEle);
				
				if(isProjectXml == false)
				{
					// Uses the list position rather than a running count, so if the second of
					// three files is missing the written indexes are 1 and 3.
					shortcutEle.SetAttributeValue("index", i + 1);
				}
				
				fileInfos.SetFileAttribute(shortcutEle, image.GetFullPath(), baseDirectory, isProjectXml, AKFileInfo.FileType.Wallpaper, false);
			}
        }

        public override void XMLDeserialize(XElement element)
        {
            // State is cleared before the document check, so with no open document the image list
            // ends up empty.
            initialize();

            AKToolDocument document = AKToolForm.Document;
            if (document == null)
                return;
			
			String directoryName = Path.GetDirectoryName(document.DocumentFilePath);
			XAttribute attr = null;
			
			var shortcutElements = from n in element.Elements() where n.Name.ToString().Equals("shortcut_icon") select n;
			foreach(var shortcutEle in shortcutElements)
			{
				// shortcut_icon elements without a file attribute are ignored; the path is
				// resolved against the document's folder.
				if( (attr = shortcutEle.Attribute("file")) != null)
				{
					String relPath = attr.Value;
					String fullPath = AKUtils.ToAbsolutePath(directoryName, relPath);
					
					shortcutIconImages.Add(new AcResourceImageProperty(Path.GetDirectoryName(fullPath), Path.GetFileName(fullPath)));
				}
			}
			
			rebuildPropertyInfos();
        }
		
		public override void OnPropertyGridSelectChanged(GridItem oldSel, GridItem newSel)
		{
			if(newSel == null)
				return;
			
			AKToolDocument document = AKToolForm.Document;
			if(document == null)
				return;
			
			String selLabel = newSel.Label;
			if(selLabel.Contains(SHORTCUT_PROP_LABEL))
			{
				// Removes the fixed prefix, so "ShortcutIcon3" leaves "3" and sets CurrentIndex to
				// 2; if the rest is not a number, CurrentIndex is left as it was.
				String labelNoName = selLabel.Remove(selLabel.IndexOf(SHORTCUT_PROP_LABEL), SHORTCUT_PROP_LABEL.Length);
				int index = -1;
				if(Int32.TryParse(labelNoName, out index))
				{
					CurrentIndex = index - 1;
					document.CommandProcessor.UpdateCommand();
				}
			}
		}
		
		public AcResourceImageProperty PushBackShortcutIconImage(String shortcutImageFilePath)
		{
			// An empty path adds a default image property instead of one built from a folder and
			// file name.
			AcResourceImageProperty resImageProp = shortcutImageFilePath.Equals(String.Empty)?
				new AcResourceImageProperty():
				new AcResourceImageProperty(Path.GetDirectoryName(shortcutImageFilePath), Path.GetFileName(shortcutImageFilePath));
			
			shortcutIconImages.Add(resImageProp);
			
			rebuildPropertyInfos();
			
			return resImageProp;
		}
		
		public AcResourceImageProperty GetShortcutIconImage(int index)
		{
			// Performs no bounds check, so an index outside 0..Count-1 throws
			// ArgumentOutOfRangeException.
			return shortcutIconImages[index];
		}
		
		public void RemoveShortcutIconImage(int index)
		{
			// An index at or past the end is ignored.
			if(shortcutIconImages.Count > index)
			{
				shortcutIconImages.RemoveAt(index);
				rebuildPropertyInfos();
			}
		}
		
		public void InsertShortcutIconImage(int index, AcResourceImageProperty resImageProp)
		{
			// An index at or past the end appends instead; with 2 images, index 5 places the new
			// one at position 2.
			if(shortcutIconImages.Count > index)
			{
				shortcutIconImages.Insert(index, resImageProp);
			}
			else
			{
				shortcutIconImages.Add(resImageProp);
			}
			
			rebuildPropertyInfos();
		}
		
		protected void rebuildPropertyInfos()
		{
			this.PropertyInfos.Clear();
			for(int i = 0; i < shortcutIconImages.Count; i++)
			{
				// Copies the loop variable because all iterations share i; without the copy, every
				// closure would read Count and fail. The closures index the list live, so the rows
				// must be rebuilt after any shift in positions.
				int index = i;
				this.PropertyInfos.Add(
					new AKPropertyInfo(
						SHORTCUT_PROP_LABEL + (index + 1).ToString(),
						Properties.Resources.DescShortcut,
						"Shortcut",
						()=>{return shortcutIconImages[index];},
						o=>shortcutIconImages[index] = (AcResourceImageProperty)o,
						null
					)
				);
			}
		}
	}
}
