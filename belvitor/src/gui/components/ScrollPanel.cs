using System;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;
using BindingFlags = System.Reflection.BindingFlags;

namespace belvitor.gui.components
{
	/// <summary>
	/// A scrollable panel that supports binding to other non GUI objects
	/// </summary>
	public class ScrollPanel:System.Windows.Forms.Panel
	{
	//////////////////////////////////////////////
	//				Members						//	
	//////////////////////////////////////////////
		private System.Windows.Forms.Panel instance;
		private System.Windows.Forms.Panel basePanel;
		private IDataSocket dataSource;
		//
		//Called after an item is bound to some data
		//
		public event ScrollItemDataBound ItemDataBound;

	//////////////////////////////////////////////
	//			Public Methods					//
	//////////////////////////////////////////////	
		//
		//default constructor
		//
		public ScrollPanel()
		{
			// ScrollPanel
			this.SuspendLayout();
			this.AutoScroll = true;
			this.Name = "ScrollPanel";
			this.Size = new System.Drawing.Size(224, 200);
			this.ResumeLayout(false);
		}

		//
		//make sure to clean up after ourselves
		//
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		//
		//Populates this panel with controls from basePanel based on dataSource
		//
		public void PopulateScrollPanel(Panel basePanel, IDataSocket dataSource)
		{
			// These are set before the null checks, so a throw still leaves them assigned.
			this.basePanel=basePanel;
			this.dataSource=dataSource;
			instance=this;
			
			if(basePanel == null)
			{
				throw new Exception("We need a panel with the databound Controls");
			}

			if(dataSource==null)
			{
				throw new Exception("We need some data to bind to the Controls");
			}
			
			//
			//Create a hashtable to hold the map between control names and 
			//indicies in the controls array
			// We reply on this when a client handles the ItemDataBound event
			//
			Control[] baseControls=new Control[BasePanel.Controls.Count];
			basePanel.Controls.CopyTo(baseControls,0);
			Hashtable controlMap = new Hashtable();

			for(int j=0;j < baseControls.Length;j++)
			{
				// Hashtable.Add throws on a repeated key, so every template control needs a
				// distinct Name.
				controlMap.Add(baseControls[j].Name, j);
			}
			
			//
			//Create a panel in the scrollable area of the containing panel and deep copy
			//the control in BasePanel into it by reflection, binding the copied control 
			//to a different member of the containing collection in dataSource
			//
			for(int i=0;i<dataSource.Count;i++)
			{
				//base case
				Panel currentPanel=(Panel)DeepCloneControl(basePanel,i);

				// Rows stack with no gap: with a template 40 high, item 2 starts at 80 and item 3
				// at 120.
				currentPanel.Top=i*basePanel.Height;
				currentPanel.Left=0;
				// Left and right anchoring lets rows track the panel width while Top stays fixed.
				currentPanel.Anchor=(AnchorStyles.Left|AnchorStyles.Right);
				//add it to the instance panel
				instance.Controls.Add(currentPanel);
                //we can have a lot of controls, but we do it in one loop
				foreach(Control baseControl in baseControls)
				{
					// Clones are added in baseControls order, so each control's index in the row
					// matches its index in controlMap.
					currentPanel.Controls.Add(
						DeepCloneControl(baseControl,i));
				}			
                
				//notify client
				if(ItemDataBound!=null)
				{
					// Raised once per item, after its controls exist, so handlers can look
					// controls up by name.
					ItemDataBound(this,new ScrollItemEventArgs(currentPanel,dataSource[i],controlMap));
				}
			}
		}
		//
		//Depp copy a Control object with reflection
		//
		private Control DeepCloneControl(Control subject, int i)
		{
			//get a handle on the existing object's type
			Type controlType=subject.GetType();
			//get a new instance of the type and number
			ConstructorInfo ctor=controlType.GetConstructor(Type.EmptyTypes);
			//create an instance
			Control clonedInstance = (Control)ctor.Invoke(null);
			
			//iterate the interesting properties
			foreach(PropertyInfo info in controlType.GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				// Only writable value-type or String properties are copied; other reference-typed
				// ones keep the clone's defaults.
				if(info.CanWrite)
				{
					//can we used value-type assignemnt
					if(info.PropertyType.IsValueType || info.PropertyType.Name=="String")
					{
						//Try to set one property,  if we fail, Log it
						try
						{
							switch(info.Name)
							{
								case "Parent":
									break;
								default:
									info.SetValue(clonedInstance,
										info.GetValue(subject,null),
										null);
									break;
							}

						}
						catch(Exception ex)
						{
							// One failed property is logged and copying goes on with the rest.
							Console.WriteLine(
								"Could not assign the value of {0} to \nObject:\t{1}\nOf Type:\t{2}\nBecause:\t{3}",
								info.Name,
								subject.Name,
								controlType.Name,
								ex.Message
								);
						}
					}
				}
			}

			//simple binding
			foreach(Binding binding in subject.DataBindings)
			{
				try
				{
					//note: component nameing conflicts with identifier in string property
					string memberField=binding.BindingMemberInfo.BindingMember;
					// For "Order.Total" this passes ".Total"; a member without a dot passes
					// unchanged.
					string prop=memberField.LastIndexOf(".")>=0 
						? memberField.Substring(memberField.LastIndexOf(".")):memberField;
					// Each clone binds to item i of the data source rather than to the template's
					// own source.
					clonedInstance.DataBindings.Add(binding.PropertyName,DataSource[i],prop);
				}
				catch(Exception)
				{
					// A failed binding shows a message and the remaining bindings are still tried.
					MessageBox.Show("Error in binding: "+binding.BindingMemberInfo.BindingMember);
				}

			}
			//sigh...radio box...we need to copy the source property
			{
				// DataSource is reference-typed and skipped above, so the clone is given the
				// template's same DataSource object.
				PropertyInfo info=controlType.GetProperty("DataSource");
				if(info != null)
				{
					info.SetValue(clonedInstance,
						info.GetValue(subject,null),
						null);
				}
			}
			return clonedInstance;
		}
		//instance basepanel and dataSource accessors
		public Panel Instance
		{
			get{ return instance;}
		}
		public Panel BasePanel
		{
			get{ return basePanel;}
		}

		public IDataSocket DataSource
		{
			get{ return dataSource;}
		}
	}

	//
	//Delegates and event parameter objects
	//
	////
	//Event args
	////
	public class ScrollItemEventArgs:EventArgs
	{
		//private members
		private System.Windows.Forms.Panel item;
		private object data;
		private Hashtable controlMap;
		//default constructor
		public ScrollItemEventArgs(System.Windows.Forms.Panel item, object data, Hashtable controlMap)
		{
			this.item=item;
			this.data=data;
			this.controlMap=controlMap;
		}
		//properties
		public System.Windows.Forms.Panel Item
		{
			get{ return item;}
		}
		public object Data
		{
			get{ return data;}
		}
		public Hashtable ControlMap
		{
			get{ return controlMap;}
		}
		//
		//use the ControlMap hashtable to get a control by name
		//
		public Control ControlFromName(string name)
		{
			try
			{
				// An unknown name gives a null map entry, and unboxing null throws
				// NullReferenceException, so the result is null.
				return Item.Controls[(int)ControlMap[name]];
			}
			catch(InvalidCastException)
			{
				return null;
			}
			catch(NullReferenceException)
			{
				return null;
			}

		}


	}

}
