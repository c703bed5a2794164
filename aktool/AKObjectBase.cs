/*
 * Lets an editable object expose its settings to a runtime property grid as a list of named
 * getter/setter pairs. SetPropertyGrid pushes every entry's current value into the grid, and
 * OnPropertyGridValueChanged maps an edited grid row back to its entry by label and passes that
 * entry's setter, getter and the new value to the open document. Subclasses fill the list and
 * provide their own XML reading and writing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Linq;

namespace aktool
{
	public abstract class AKObjectBase
	{
		/// <summary>
		/// One grid row: Name is the label matched against GridItem.Label on edits, and
		/// Getter/Setter read and write the underlying value.
		/// </summary>
		public class AKPropertyInfo
		{
			public String Name { get;set;				}
			public String Description { get;set;		}
			public String Category { get;set;			}
			public Func<Object> Getter { get;set;		}
			public Action<Object> Setter { get;set;		}
			public Action<Object> SetPropertyGridAction { get;set; }
			public String Tag { get;set;				}
			
			public AKPropertyInfo(String name, String description, String category, Func<Object> getter, Action<Object> setter, Action<Object> setPropGridAction)
			{
				Name = name;
				Description = description;
				Category = category;
				Getter = getter;
				Setter = setter;
				SetPropertyGridAction = setPropGridAction;
			}
			
			public AKPropertyInfo(String name, String description, String category, Func<Object> getter, Action<Object> setter, Action<Object> setPropGridAction, String tag):
				this(name, description, category, getter, setter, setPropGridAction)
			{
				Tag = tag;
			}
		}
		
		/// <summary>
		/// Returns the same list instance as the public field, so changes made through either are
		/// seen by both.
		/// </summary>
		public List<AKPropertyInfo> PropertyInfos
		{
			get
			{
				return this.propertyInfos;
			}
		}
		public List<AKPropertyInfo> propertyInfos = new List<AKPropertyInfo>();
		
		/// <summary>
		/// Defaults to false; subclasses override it to return true.
		/// </summary>
		public virtual Boolean IsOneCategory
		{
			get
			{
				return false;
			}
		}
		
		protected AKObjectBase()
        {
        }
		
        public abstract void XMLSerialize(XElement element, String baseDirectory, Boolean isProjectXml, AKFileInfos fileInfos);

        public abstract void XMLDeserialize(XElement element);
		
		/// <summary>
		/// Entries are added in list order, and Getter is called a second time to feed
		/// SetPropertyGridAction when that action is set.
		/// </summary>
		public virtual void SetPropertyGrid(AKRuntimePropertyGrid propertyGrid)
		{
			propertyInfos.ForEach(pi=>
				{
					propertyGrid.AddValue(pi.Getter(), pi.Name, pi.Description, pi.Category, false, true, true);
					
					if(pi.SetPropertyGridAction != null)
					{
						pi.SetPropertyGridAction(pi.Getter());
					}
				}
			);
		}
		
		/// <summary>
		/// Does nothing when no document is open or when no entry's Name matches the edited label;
		/// the match ignores case, and the first match wins.
		/// </summary>
		public virtual void OnPropertyGridValueChanged(GridItem changedItem, Object oldItem)
		{
			AKToolDocument document = AKToolForm.Document;
			if(document == null)
				return;
			
			AKPropertyInfo pi = propertyInfos.Find(p=>changedItem.Label.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
			if(pi != null)
			{
				document.ModifyPropertyParameter(pi.Setter, pi.Getter, changedItem.Value, true);
			}
		}
		
		public virtual void OnPropertyGridSelectChanged(GridItem oldSel, GridItem newSel)
		{
		}
    }
}
