/*
 * Two TypeConverter subclasses rewrite one frame's contents in opposite directions, SimMan to
 * SimBaby and SimBaby to SimMan. They use the table and removeTable lookups that
 * installConverterItem and installRemoveItem fill by class name. Each convert call walks the
 * frame's action list and then its output canvases. A name found in table is converted by its
 * ItemConverter and then round-tripped through a fresh ScenarioElement; a name found in
 * removeTable is logged and taken out, and names in neither table are left as they are. Both
 * passes report to the inherited progress window and log window, and the frame is resized and
 * redrawn at the end.
 */
using System.Collections;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using System.Resources;

namespace SimMan
{
    /// <summary>
    /// Converts toward SimBaby by calling SimMan_to_SimBaby on each matching ItemConverter; the
    /// tables must be filled before convert is called, because with empty tables the frame is only
    /// redrawn.
    /// </summary>
    public class SimManToSimBabyConverter : TypeConverter
    {//Notification object contains: frameID, frametitle, oldID, type of notification	

        public SimManToSimBabyConverter(ScenEdit _se) : base(_se)
        {
        }

        public override void convert(FrameIconComponent fic)
        {
            // Removed actions are gathered here and deleted in a separate loop after the
            // enumeration has finished.
            ArrayList removeList = new ArrayList();
            foreach (ActionListObject ao in fic.actionList)
            {
                string name = ao.Name;
                string attributString = ao.Attributes;
                string action_id = ao.Identification;

                if (table.ContainsKey(name)) //create a new object of this type and do the conversion
                {
                    ItemConverter converter = (ItemConverter)table[name];
                    SetProgressText(Params.resTranslate("ConvertingText") + name + Params.resTranslate("OfFrameText") + fic.GetDisplayTitle() + "\"...");
                    // The returned string replaces the attribute text; the notification properties
                    // are read only after this call, which is where a concrete converter can set
                    // them.
                    attributString = converter.SimMan_to_SimBaby(attributString, action_id);							//do the conversion
                    
                    // A log entry is added only when the converter flagged something, so a plain
                    // conversion leaves nothing in the log.
                    if (converter.Notification != ConverterNotificationObject.NotificationTypes.NONE)
                    {
                        ActionConverterNotificationObject noti = new ActionConverterNotificationObject(fic.nativeID, fic.GetDisplayTitle(), MainApp.getActionToolTip(name), converter.ConversionDescription, converter.IDBeforeConversion, converter.Notification, name);
                        logWindow.addNotificationItem(noti);
                    }
                    // A fresh element of the same class unpacks the converted attributes and
                    // re-emits them, so attributes, generated code and identification on the
                    // action all come from one element; it is disposed once the three values have
                    // been copied.
                    ScenarioElement s = ScenEdit.getScenarioElement(name);
                    s.UnPackAttributes(attributString);

                    ao.Attributes = s.getAttributes();
                    ao.AssociatedCode = s.getAssociatedCode();
                    ao.Identification = s.getIdentification();
                    s.Dispose();
                }
                else if (removeTable.ContainsKey(name)) //create a new object of this type, remove it, and add a notification object
                {
                    SetProgressText(Params.resTranslate("RemovingText") + name + Params.resTranslate("OfFrameText") + fic.GetDisplayTitle() + "\"...");
                    ItemConverter remove = (ItemConverter)removeTable[name];
                    // The returned string is discarded; the call is made so the removal
                    // converter's description, old ID and notification type can be read for the
                    // log entry below, which is added whatever the notification type.
                    remove.SimMan_to_SimBaby("", action_id);

                    ActionConverterNotificationObject noti = new ActionConverterNotificationObject(fic.nativeID, fic.GetDisplayTitle(), MainApp.getActionToolTip(name), remove.ConversionDescription, remove.IDBeforeConversion, remove.Notification, name);
                    logWindow.addNotificationItem(noti);
                    removeList.Add(ao);	//We don't remove it from the actionList while enumerating the this.actionList
                }
            }
            // Deletes the collected actions; with nothing collected the list is unchanged.
            foreach (ActionListObject ao in removeList)
            {
                fic.actionList.Remove(ao);
            }

            // Outputs follow the same rules as actions, but their data lives in the canvas's
            // OutputType, OutputAttr, OutputText and OutputCode fields, and the log entry carries
            // can.outputField instead of the action name.
            foreach (MyCanvas can in fic.outputEvents)
            {
                if (can.OutputType != null)	//If the outputtype isn't null, then there has been an output semi-connected/connected and something is written on the canvas.
                {
                    string name = can.OutputType;
                    string attributeString = can.OutputAttr;
                    // OutputText holds the output's identification and is overwritten with the
                    // regenerated identification further down.
                    string action_id = can.OutputText;

                    if (table.ContainsKey(name)) //create a new object of this type and do the conversion
                    {
                        ItemConverter converter = (ItemConverter)table[name];
                        SetProgressText(Params.resTranslate("ConvertingText") + name + Params.resTranslate("OfFrameText") + fic.GetDisplayTitle() + "\"...");
                        attributeString = converter.SimMan_to_SimBaby(attributeString, action_id);							//do the conversion

                        if (converter.Notification != ConverterNotificationObject.NotificationTypes.NONE)
                        {
                            // Output notifications use OutputConverterNotificationObject so the
                            // log can point at the output field rather than an action.
                            OutputConverterNotificationObject noti = new OutputConverterNotificationObject(fic.nativeID, fic.GetDisplayTitle(), MainApp.getActionToolTip(name), converter.ConversionDescription, converter.IDBeforeConversion, converter.Notification, can.outputField);
                            logWindow.addNotificationItem(noti);							
                        }
                        ScenarioElement s = ScenEdit.getScenarioElement(name);
                        s.UnPackAttributes(attributeString);

                        can.OutputAttr = s.getAttributes();
                        can.OutputCode = s.getAssociatedCode();
                        can.OutputText = s.getIdentification();
                        s.Dispose();
                    }
                    else if (removeTable.ContainsKey(name)) //create a new object of this type, remove it, and add a notification object
                    {
                        SetProgressText(Params.resTranslate("RemovingText") + name + Params.resTranslate("OfFrameText") + fic.GetDisplayTitle() + "\"...");
                        ItemConverter remove = (ItemConverter)removeTable[name];
                        remove.SimMan_to_SimBaby("", action_id);

                        OutputConverterNotificationObject noti = new OutputConverterNotificationObject(fic.nativeID, fic.GetDisplayTitle(), MainApp.getActionToolTip(name), remove.ConversionDescription, remove.IDBeforeConversion, remove.Notification, can.outputField);
                        logWindow.addNotificationItem(noti);
                        // Clearing all four fields empties the canvas; with OutputType null, any
                        // later pass skips it at the check above.
                        can.OutputType = null;
                        can.OutputCode = null;
                        can.OutputAttr = null;
                        can.OutputText = null;
						
						// Outside scenario mode, the connection attached to this output is looked
						// up through frame 0; if it reaches a destination component, that
						// component's event label is emptied to match the cleared output.
						if (!RuntimeModeController.IsScenarioMode())
						{
	                        Connection c = MainApp.getFrame0().getConnectionFromOutput(can);
    	                    if (c != null && c.destComponent != null)
        	                {
            	                c.destComponent.SetEmptyEventLabelText();
                    	    }
						}
                    }
                }
            }
            // Runs once after both passes, because the number of actions and the output texts may
            // have changed.
            fic.CallCalculateBoxSizeAndRedrawActions();
        }
    }

    /// <summary>
    /// Converts toward SimMan with SimBaby_to_SimMan calls; the two passes match
    /// SimManToSimBabyConverter except for one extra rule for converted actions.
    /// </summary>
    public class SimBabyToSimManConverter : TypeConverter
    {
        public SimBabyToSimManConverter(ScenEdit _se) : base(_se)
        {
        }


        public override void convert(FrameIconComponent fic)
        {
			ArrayList removeList = new ArrayList();
			foreach(ActionListObject ao in fic.actionList)
			{
				string name=ao.Name;																					//action name
				string attributString=ao.Attributes;																	//attribute string
                // The current identification is passed to the converter together with the
                // attribute string.
                string action_id = ao.Identification;																//frameId.IDstring
				if(table.ContainsKey(name)) //create a new object of this type and do the convertion
				{		
					ItemConverter converter=(ItemConverter)table[name];
					SetProgressText(Params.resTranslate("ConvertingText") + name + Params.resTranslate("OfFrameText") + fic.GetDisplayTitle() + "\"...");
					attributString=converter.SimBaby_to_SimMan(attributString, action_id);							//do the conversion

					if(converter.Notification != ConverterNotificationObject.NotificationTypes.NONE)
					{
						ActionConverterNotificationObject noti=new ActionConverterNotificationObject(fic.nativeID, fic.GetDisplayTitle(), MainApp.getActionToolTip(name), converter.ConversionDescription, converter.IDBeforeConversion, converter.Notification, name);
						logWindow.addNotificationItem(noti);
					}
					ScenarioElement s=ScenEdit.getScenarioElement(name);
					s.UnPackAttributes(attributString);
					// An action whose regenerated identification is null or empty is dropped, with
					// no log entry of its own beyond any notification the converter raised;
					// otherwise its three fields are replaced as in the other direction.
					string packedString=s.getIdentification();
					if(packedString==null || packedString=="")
					{//packed string shouldn't be null
						removeList.Add(ao);
					}
					else
					{
						ao.Attributes = s.getAttributes();
						ao.AssociatedCode = s.getAssociatedCode();
						ao.Identification = packedString;
					}
					s.Dispose();
				}
				else if(removeTable.ContainsKey(name)) //create a new object of this type, remove it, and add a notification object
				{	
					SetProgressText(Params.resTranslate("RemovingText") + name + Params.resTranslate("OfFrameText") + fic.GetDisplayTitle() + "\"...");
					ItemConverter remove=(ItemConverter)removeTable[name];
					// Called with an empty attribute string only for the notification properties;
					// the result is ignored.
					remove.SimBaby_to_SimMan("", action_id);

					ActionConverterNotificationObject noti=new ActionConverterNotificationObject(fic.nativeID, fic.GetDisplayTitle(), MainApp.getActionToolTip(name), remove.ConversionDescription, remove.IDBeforeConversion, remove.Notification, name);
					logWindow.addNotificationItem(noti);
					removeList.Add(ao);	//We don't remove it from the actionList while enumerating the this.actionList 
				}
			}
			// The deletion happens after enumeration, covering both dropped conversions and
			// removals.
			foreach(ActionListObject ao in removeList)
			{
				fic.actionList.Remove(ao);
			}
  
			foreach(MyCanvas can in fic.outputEvents)
			{
				if(can.OutputType!=null)	//If the outputtype isn't null, then there has been an output semi-connected/connected and something is written on the canvas.
				{
					string name=can.OutputType;
					string attributeString=can.OutputAttr;
					string action_id=can.OutputText;
						
					if(table.ContainsKey(name)) //create a new object of this type and do the convertion
					{		
						ItemConverter converter=(ItemConverter)table[name];
						SetProgressText(Params.resTranslate("ConvertingText") + name + Params.resTranslate("OfFrameText") + fic.GetDisplayTitle() + "\"...");
						// Converted outputs are never dropped here, even when the regenerated
						// identification is empty; only actions get that check.
						attributeString=converter.SimBaby_to_SimMan(attributeString, action_id);							//do the conversion

						if(converter.Notification != ConverterNotificationObject.NotificationTypes.NONE)
						{
                            OutputConverterNotificationObject noti = new OutputConverterNotificationObject(fic.nativeID, fic.GetDisplayTitle(), MainApp.getActionToolTip(name), converter.ConversionDescription, converter.IDBeforeConversion, converter.Notification, can.outputField);
							logWindow.addNotificationItem(noti);							
						}
						ScenarioElement s=ScenEdit.getScenarioElement(name);
						s.UnPackAttributes(attributeString);
						can.OutputAttr = s.getAttributes();
                        can.OutputCode = s.getAssociatedCode();
						can.OutputText = s.getIdentification();
						s.Dispose();
					}
					else if(removeTable.ContainsKey(name)) //create a new object of this type, remove it, and add a notification object
					{
						SetProgressText(Params.resTranslate("RemovingText") + name + Params.resTranslate("OfFrameText") + fic.GetDisplayTitle() + "\"...");
						ItemConverter remove=(ItemConverter)removeTable[name];
						remove.SimBaby_to_SimMan("", action_id);

						OutputConverterNotificationObject noti=new OutputConverterNotificationObject(fic.nativeID, fic.GetDisplayTitle(), MainApp.getActionToolTip(name), remove.ConversionDescription, remove.IDBeforeConversion, remove.Notification, can.outputField);
						logWindow.addNotificationItem(noti);
                        can.OutputType = null;
                        can.OutputCode = null;
                        can.OutputAttr = null;
                        can.OutputText = null;
						// Same connection cleanup as in the other direction, skipped in scenario
						// mode.
						if (!RuntimeModeController.IsScenarioMode())
						{
	                        Connection c = MainApp.getFrame0().getConnectionFromOutput(can);
    	                    if (c != null && c.destComponent != null)
        	                {
            	                c.destComponent.SetEmptyEventLabelText();
                	        }
						}
					}
				}
			}
            // Recalculates the box once, after actions and outputs are both done.
            fic.CallCalculateBoxSizeAndRedrawActions();
        }
    }
}
