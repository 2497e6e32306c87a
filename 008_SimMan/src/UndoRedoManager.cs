/*
 * Keeps undo and redo history for edits to a panel of frame components and their actions, events,
 * output fields, comments and connections. Each edit is recorded as a newline-delimited string: a
 * verb (Add, Change, Remove or Paste), an item kind, and the fields needed to reverse or repeat
 * the edit. That string is wrapped in an UndoItem, which can also hold child items. The public
 * Added, Changed, Removed and Pasted methods push onto undoList and clear redoList through
 * doCommon. undo moves the top item to redoList and redo moves it back; each then tokenises the
 * string and dispatches on verb and kind to a private method that edits MainApp's panel, frames,
 * action lists, canvases and connection list directly. Multi-item deletions are gathered between
 * startComposite and finishComposite into the shared pending Composite item, and after each change
 * to either list updateButtons refreshes the application's undo/redo flags and tooltips.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace SimMan
{
	/// <summary>
	/// Summary description for UndoRedoManager.
	/// </summary>
	public class UndoRedoManager
	{
		public bool Enabled
		{
			get => enabled;
			set
			{
				enabled = value;
			}
		}

		/// <summary>
		/// Leaves capacity at its field default of 50 and Composite at its field initialiser; both
		/// history lists start empty.
		/// </summary>
		public UndoRedoManager( ScenEdit _appRef )
		{
			myResManager = new System.Resources.ResourceManager("SimMan.midero_common_scenario_files.myResources", System.Reflection.Assembly.GetCallingAssembly());
			MainApp = _appRef;
			undoList = new ArrayList();
			redoList = new ArrayList();	
		}

		/// <summary>
		/// Same as the other constructor, but the cap applies to both lists through doCommon, undo
		/// and redo; with a capacity of 0 every pushed item is dropped at once (Count 1 &gt; 0), so
		/// canUndo stays false.
		/// </summary>
		public UndoRedoManager( ScenEdit _appRef , int _capacity )
		{
			myResManager = new System.Resources.ResourceManager("SimMan.midero_common_scenario_files.myResources", System.Reflection.Assembly.GetCallingAssembly());
			MainApp = _appRef;
			capacity = _capacity;
			undoList = new ArrayList();
			redoList = new ArrayList();
		}

		#region manager items
		public char DelimToUse = '\n';
		/// <summary>
		/// Discards every recorded item in both directions and then disables both buttons and
		/// clears their tooltips; the pending Composite is left as it is.
		/// </summary>
		public void clearStack()
		{
			undoList.Clear();
			redoList.Clear();
			updateButtons();
		}

		/// <summary>
		/// Number of child items collected into the pending Composite since the last
		/// finishComposite or resetComposite call, or since construction.
		/// </summary>
		public int CompositeCount
		{
			get
			{
				return Composite.Composites.Count;
			}
		}
		#endregion manager items

		#region items to support adding items to the undo/redo list.

		/// <summary>
		/// Record is "Add\nFrameIconComponent\n&lt;name&gt;\n&lt;x&gt;\n&lt;y&gt;", three arguments
		/// to match ADDFRAMECOUNT; undoAdd looks the frame up by name and removes it, while redoAdd
		/// recreates it at (x, y) after passing the point through getRelPosition.
		/// </summary>
		public void AddedFrame( String _name , int _x , int _y )
		{
			// The description is wrapped in double quotes; updateButtons strips them before
			// building the tooltip text.
			UndoItem newUndoItem = new UndoItem("Add\nFrameIconComponent\n" + _name + "\n" + _x + "\n" + _y , "\"" + Params.resTranslate("Add Frame") + "\"" );
			undoList.Add( newUndoItem );
			doCommon();
		}

		/// <summary>
		/// Six arguments (frame, object type, attributes, code, id, index) to match ADDACTIONCOUNT;
		/// undoAdd removes the first action in the frame whose Name equals the object type, and
		/// redoAdd rebuilds the action and inserts it at the stored index.
		/// </summary>
		public void AddedAction( String _framename , String _objecttype , String _attr , String _code , String _id , int _indexInActionList )
		{
			String undoitem = "Add\nAction\n" + _framename + "\n" + _objecttype + "\n" + _attr + "\n" + _code + "\n" + _id + "\n" + _indexInActionList;
			UndoItem newUndoItem = new UndoItem( undoitem , "\"" + Params.resTranslate("AddActionItemText") + "\"" );
			undoList.Add(newUndoItem);
			doCommon();
		}

		/// <summary>
		/// Four arguments; undoing clears both comment fields on the numbered output canvas, and
		/// redoing writes them back.
		/// </summary>
		public void AddedComment( String _framename , int _outputField , String _comment , String _commentOutputText)
		{
			String undoitem = "Add\nComment\n" + _framename + "\n" + _outputField + "\n" + _comment + "\n" + _commentOutputText;
			UndoItem newUndoItem = new UndoItem( undoitem , "\"" + Params.resTranslate("AddCommentText") + "\"" );
			undoList.Add(newUndoItem);
			doCommon();
		}

		/// <summary>
		/// A connection is identified by the nativeID of each end plus the text of StartArea;
		/// StateLabel is saved as "Label" or "Line" so that redo rebuilds the same kind of
		/// connection.
		/// </summary>
		public void AddedConnection( Connection con )
		{
			String startString = con.sourceComponent.nativeID;
			String endString = con.destComponent.nativeID;
			UndoItem newUndoItem = new UndoItem("Add\nConnection\n" + startString + "\n" + endString + "\n" + (con.StartArea.ToString()) + "\n" + ( con.StateLabel ? "Label" : "Line" ) , "\"" + Params.resTranslate("Add Connection") + "\"" );
			undoList.Add(newUndoItem);
			doCommon();
		}

		/// <summary>
		/// Unlike the other records, the object type comes before the frame name, so undoAdd and
		/// redoAdd read the frame from args[1] and the output field from args[2].
		/// </summary>
		public void AddedEvent( String _objectType , String _frameName , int _outputField , String _attributes , String _code , String _id ) 
		{
			String undoitem = "Add\nEvent\n" + _objectType + "\n" + _frameName + "\n" + _outputField + "\n" + _attributes + "\n" + _code + "\n" + _id;
			UndoItem newUndoItem = new UndoItem( undoitem , "\"" + Params.resTranslate("Add Event") + "\"");
			undoList.Add( newUndoItem );
			doCommon();
		}

		/// <summary>
		/// Two arguments: frame and output field number. Undo removes that canvas and decrements
		/// the frame's output counter; redo calls addOutput, which is not passed the stored field
		/// number.
		/// </summary>
		public void AddedOutput( String _frameName , int _outputField )
		{
			String undoitem = "Add\nOutput\n" + _frameName + "\n" + _outputField;
			UndoItem newUndoItem = new UndoItem( undoitem , "\"" + Params.resTranslate("Add Event Output Field") + "\"");
			undoList.Add(newUndoItem);
			doCommon();
		}

		/// <summary>
		/// Undo applies the old name at args[1] and redo the new name at args[2]; neither direction
		/// checks the argument count for this kind.
		/// </summary>
		public void ChangedFrameDisplayName( String _frameName , String _oldDisplayName , String _newDisplayName )
		{
			String undoitem = "Change\nFrameDisplayName\n" + _frameName + "\n" + _oldDisplayName + "\n" + _newDisplayName + "\n";
			UndoItem newUndoItem = new UndoItem( undoitem , "\"" + Params.resTranslate("Modify Name") + "\"");
			undoList.Add(newUndoItem);
			doCommon();
		}

		/// <summary>
		/// Both sizes are kept so that undo reads args[1..2] and redo reads args[3..4]; for
		/// example, 200x100 resized to 250x120 is stored as "f\n200\n100\n250\n120\n".
		/// </summary>
		public void ChangedFrameSize( String _frameName , Size _previousSize , Size _newSize )
		{
			String undoitem = "Change\nFrameSize\n" + _frameName + "\n" + _previousSize.Width + "\n" + _previousSize.Height + "\n" + _newSize.Width + "\n" + _newSize.Height + "\n";
			UndoItem newUndoItem = new UndoItem( undoitem , "\"" + Params.resTranslate("Modify Frame Size") + "\"");
			undoList.Add(newUndoItem);
			doCommon();
		}

		/// <summary>
		/// Builds one parent record with a child FrameLocation record per moved frame, all with the
		/// same offset; undoChange and redoChange recurse over the children. The parent is added to
		/// undoList before its children are filled in, which works because the list holds the same
		/// object.
		/// </summary>
		public void ChangedFrameLocationComposite( StringCollection _frameNames , Point _offset )
		{
			UndoItem composite = new UndoItem( "Change\nFrameLocationComposite\n" , "\"" + Params.resTranslate("Move Selection") + "\"" );
			undoList.Add( composite );
			foreach( String _frameName in _frameNames )
			{
				composite.addComposite( ChangedFrameLocation( _frameName , _offset ) );
			}
			doCommon();
		}

		/// <summary>
		/// Stores the offset rather than positions: redo translates by (X, Y) and undo by the
		/// negation, so an offset of (15, -8) is undone with translate(-15, 8). The three arguments
		/// match CHANGEFRAMELOCATIONCOUNT.
		/// </summary>
		private UndoItem ChangedFrameLocation( String _frameName , Point _offset )
		{
			return new UndoItem( "Change\nFrameLocation\n" + _frameName + "\n" + _offset.X + "\n" + _offset.Y , "\"" + Params.resTranslate("Move Frame") + "\"");
		}

		/// <summary>
		/// Old values (args 2 to 4) and new values (args 5 to 7) are both kept so that one record
		/// serves both directions; the action is later found by object type name only.
		/// </summary>
		public void ChangedAction( String _objectType , String _frameName , String _oldattribs , String _oldCode , String _oldID , String _newAttribs , String _newCode , String _newID )
		{
			String undoitem = "Change\nAction\n" + _objectType + "\n" + _frameName + "\n" + _oldattribs + "\n" + _oldCode + "\n" + _oldID + "\n" + _newAttribs + "\n" + _newCode + "\n" + _newID;
			UndoItem newUndoItem = new UndoItem( undoitem , "\"" + Params.resTranslate("Modify Action Item") + "\"");
			undoList.Add(newUndoItem);
			doCommon();
		}

		public void ChangedEvent( String _objectType , String _oldObjectType , String _frameName , int _outputField , String _oldattribs , String _oldCode , String _oldID , String _newAttribs , String _newCode , String _newID )
		{
			// A null value concatenates as an empty string, so each missing old value is replaced
			// by a single space to hold its place in the record; undoChange and redoChange turn "
			// " back into null. New values get no such substitution.
			if( _oldObjectType == null )
			{
				_oldObjectType = " ";
			}
			if( _oldattribs == null )
			{
				_oldattribs = " ";
			}
			if( _oldCode == null )
			{
				_oldCode = " ";
			}
			if( _oldID == null )
			{
				_oldID = " ";
			}
			// Ten arguments: new type, old type, frame, field, old attributes/code/id, new
			// attributes/code/id. Undo reads args 1, 4, 5 and 6, and redo reads args 0, 7, 8 and
			// 9.
			String undoitem = "Change\nEvent\n" + _objectType + "\n" + _oldObjectType + "\n" + _frameName + "\n" + _outputField + "\n" + _oldattribs + "\n" + _oldCode + "\n" + _oldID + "\n" + _newAttribs + "\n" + _newCode + "\n" + _newID;
			UndoItem newUndoItem = new UndoItem( undoitem , "\"" + Params.resTranslate("Modify Event") + "\"");
			undoList.Add(newUndoItem);
			doCommon();
		}

		public void ChangedComment( String _frameName , int _outputField , String _oldComment , String _oldCommentOutputText , String _newComment , String _newCommentOutputText )
		{
			// Six arguments, matching CHANGECOMMENTCOUNT; undo restores args[2..3] and redo
			// restores args[4..5].
			String undoitem = "Change\nComment\n" + _frameName + "\n" + _outputField + "\n" + _oldComment + "\n" + _oldCommentOutputText + "\n" + _newComment + "\n" + _newCommentOutputText;
			UndoItem newUndoItem = new UndoItem( undoitem , "\"" + Params.resTranslate("Modify Comment") + "\"");
			undoList.Add(newUndoItem);
			doCommon();
		}

		/// <summary>
		/// Pushes a single action removal; the stored index lets undo reinsert the action at the
		/// same position in the frame's list.
		/// </summary>
		public void RemovedActionPublicCall( String _frameName , int _indexInList , ActionListObject _alo )
		{
			undoList.Add( RemovedAction( _frameName , _indexInList , _alo ) );
			doCommon();
		}

		/// <summary>
		/// Builds the record without pushing it, so that RemovedFrame and addActionToComposite can
		/// nest it as a child. Six arguments: frame, action name, index, attributes, code and
		/// identification.
		/// </summary>
		private UndoItem RemovedAction( String _frameName , int _indexInList , ActionListObject _alo )
		{
			String undoitem = "Remove\nAction\n" + _frameName + "\n" + _alo.Name + "\n" + _indexInList + "\n" + _alo.Attributes + "\n"+ _alo.AssociatedCode + "\n" + _alo.Identification;
			return new UndoItem( undoitem , "\"" + Params.resTranslate("Remove Action Item") + "\"");
		}

		/// <summary>
		/// Six arguments: frame, output field, type, attributes, code and text. Undo writes these
		/// back onto the canvas, and redo clears them.
		/// </summary>
		private UndoItem RemovedEvent( String _frameName , MyCanvas _mc )
		{
			String undoitem = "Remove\nEvent\n" + _frameName + "\n" + _mc.outputField + "\n" + _mc.OutputType + "\n" + _mc.OutputAttr + "\n" + _mc.OutputCode + "\n" + _mc.OutputText;
			return new UndoItem( undoitem , "\"" + Params.resTranslate("Remove Event") + "\"");
		}

		/// <summary>
		/// Same shape as the AddedConnection record; undoRemove rebuilds the connection from it,
		/// and redoRemove finds the matching connection and deletes it.
		/// </summary>
		private UndoItem RemovedConnection( Connection con )
		{
			String startString = con.sourceComponent.nativeID;
			String endString = con.destComponent.nativeID;
			return new UndoItem("Remove\nConnection\n" + startString + "\n" + endString + "\n" + (con.StartArea.ToString()) + "\n" + ( con.StateLabel ? "Label" : "Line" ) , "\"" + Params.resTranslate("Remove Connection") + "\"" );
		}

		/// <summary>
		/// Holds two arguments, or four when the canvas has a comment; that is why undoRemove and
		/// redoRemove check only a minimum count, and undoRemove restores the comment only when
		/// more than two arguments are present.
		/// </summary>
		private UndoItem RemovedOutput( String _frameName , MyCanvas _mc )
		{
			String undoitem = "Remove\nOutput\n" + _frameName + "\n" + _mc.outputField;
			if( _mc.Comment != null )
			{
				undoitem += ( "\n" + _mc.Comment + "\n" + _mc.CommentOutputText );
			}
			return new UndoItem( undoitem , "\"" + Params.resTranslate("Remove Event Output Field") + "\"");
		}

		/// <summary>
		/// Public, but it only returns the record; the caller decides whether to push it or nest
		/// it.
		/// </summary>
		public UndoItem RemovedComment( String _frameName , int _outputfield , String _comment , String _commentOutputText )
		{
			String undoitem = "Remove\nComment\n" + _frameName + "\n" + _outputfield + "\n" + _comment + "\n" + _commentOutputText + "\n";
			return new UndoItem( undoitem , "\"" + Params.resTranslate("Remove Comment") + "\"");
		}

		/// <summary>
		/// The parent record stores the frame's absolute position from getAbsPosition, its output
		/// count and its display title. Its children hold the frame's actions, events and comments,
		/// so that undoRemove can rebuild the contents after recreating the frame.
		/// </summary>
		private UndoItem RemovedFrame( FrameIconComponent _fic )
		{
			Point absPos = MainApp.getAbsPosition( new Point( _fic.Location.X , _fic.Location.Y ) );
			UndoItem newUndoItem = new UndoItem( "Remove\nFrame\n" + 
				_fic.nativeID + 
				"\n" + 
				absPos.X + "\n" + absPos.Y + 
				"\n" + 
				_fic.outputEvents.Count +
				"\n" + 
				_fic.GetDisplayTitle() + "\n"
				, "\"" + Params.resTranslate("Remove Frame") + "\"" );

			// Starts at 1, so the action at index 0 is not recorded; each child keeps its own
			// index, so a list of four actions yields children for indexes 1, 2 and 3.
			for( int i = 1 ; i < _fic.actionList.Count ; ++i )
			{
				int indexInlist = i;
				ActionListObject alo = (ActionListObject)_fic.actionList[i];
				UndoItem mediaundo = RemovedAction( _fic.nativeID , indexInlist , alo );
				newUndoItem.addComposite( mediaundo );
			}
			// An output with neither a type nor a comment adds no child, while one with both adds
			// two children.
			foreach( MyCanvas mc in _fic.outputEvents )
			{
				if( mc.OutputType != null )
				{
					UndoItem outputundo = RemovedEvent( _fic.nativeID , mc );
					newUndoItem.addComposite(outputundo);
				}
				if( mc.Comment != null )
				{
					// Built with the single-argument UndoItem constructor, so no description is
					// given to this child here.
					UndoItem commentUndo = new UndoItem("Remove\nComment\n" + _fic.nativeID + "\n" + mc.outputField + "\n" + mc.Comment + "\n" + mc.CommentOutputText);
					newUndoItem.addComposite( commentUndo );
				}
			}
			return newUndoItem;
		}

		/// <summary>
		/// Pushes a removal record whose arguments are the caller's text and which holds no child
		/// items.
		/// </summary>
		public void RemovedComposite(string _s)
		{
			String undoitem = "Remove\nComposite\n" + _s;
			undoList.Add(new UndoItem(undoitem, "\"" + Params.resTranslate("Remove Selection") + "\""));
			doCommon();
		}

		/// <summary>
		/// This and the following addXToComposite methods only add to the pending Composite and do
		/// not check isDoingComposite; finishComposite later pushes the collected children, or
		/// resetComposite drops them.
		/// </summary>
		public void addFrameToComposite( FrameIconComponent _fic )
		{
			Composite.addComposite( RemovedFrame( _fic ) );
		}

		public void addOutputToComposite( String _frameName , MyCanvas _mc )
		{
			Composite.addComposite( this.RemovedOutput( _frameName , _mc ) );
		}

		public void addActionToComposite( String _frameName , int _indexInList , ActionListObject alo )
		{
			Composite.addComposite( RemovedAction( _frameName , _indexInList , alo ) );
		}

		public void addConnectionToComposite( Connection _con )
		{
			Composite.addComposite( RemovedConnection( _con ) );
		}

		public void addEventToComposite( String _frameName , MyCanvas _mc )
		{
			Composite.addComposite( RemovedEvent( _frameName , _mc ) );
		}

		public void addCommentToComposite( String _frameName , MyCanvas _mc )
		{
			Composite.addComposite( RemovedComment( _frameName , _mc.outputField , _mc.Comment , _mc.CommentOutputText ) );
		}

		/// <summary>
		/// The move child is not replayed in the main removal passes; undoRemove and redoRemove
		/// apply it last, in their final Change\nFrameLocation pass.
		/// </summary>
		public void addChangeFrameLocationToComposite( String _frameName , Point _offset )
		{
			Composite.Description = Params.resTranslate("Move Selection");// This will overwrite the Removed Selection string insert into the constructor.
			Composite.addComposite( ChangedFrameLocation( _frameName , _offset ) );
		}

		/// <summary>
		/// The parent keeps _desc after its header so that redoPaste can paste it again. Its
		/// children name each pasted frame by nativeID and each connection by its end strings and
		/// StartArea, and undoPaste uses them to delete what was pasted.
		/// </summary>
		public void Pasted( String _desc , ArrayList _frames , ArrayList _connections )
		{
			UndoItem newUndoItem = new UndoItem("Paste\nComposite\n" + _desc , "\"" + Params.resTranslate("Paste Selection") + "\"" );
			foreach( FrameIconComponent fic in _frames )
			{
				newUndoItem.addComposite( new UndoItem( "Paste\nFrame\n" + fic.nativeID ) );
			}
			foreach( Connection con in _connections )
			{
				String itemString = "Paste\nConnection\n" + con.sourceComponentString + "\n" + con.destComponentString + "\n" + con.StartArea.ToString();
				newUndoItem.addComposite( new UndoItem( itemString , "\"" + Params.resTranslate("Paste Selection") + "\"") );
			}
			undoList.Add( newUndoItem );
			doCommon();
		}

		/// <summary>
		/// A new record invalidates the redo history, so that list is cleared. Only one item is
		/// trimmed because each call follows exactly one push, which keeps undoList at or below
		/// capacity; with capacity 50, the 51st push removes index 0, the oldest entry.
		/// </summary>
		private void doCommon()
		{
			redoList.Clear();
			{
				if (undoList.Count > capacity)
					undoList.RemoveAt(0);
			}
			updateButtons();
		}
		#endregion items to support adding items to the undo/redo list.

		#region items to support the behavior of the undo/redo buttons
		
		public bool canUndo()
		{
			return (undoList.Count>0);
		}

		public bool canRedo()
		{
			return (redoList.Count>0);
		}

		/// <summary>
		/// A second call while collecting keeps the current pending item instead of discarding its
		/// children. The header has no arguments, so undoRemove and redoRemove act on this item
		/// only through its children.
		/// </summary>
		public void startComposite()
		{
			if( !isDoingComposite )
			{
				isDoingComposite = true;
				Composite = new UndoItem( "Remove\nComposite\n" , "\"" + Params.resTranslate("Remove Selection") + "\"" );
			}
		}

		/// <summary>
		/// Does nothing when no collection is active. Otherwise it pushes the pending item even if
		/// no child was added.
		/// </summary>
		public void finishComposite()
		{
			if( isDoingComposite )
			{
				isDoingComposite = false;
				undoList.Add( Composite );
				// With exactly one child, the parent takes that child's description, so the
				// tooltip names the single removal rather than a selection; setting it after the
				// push still works because the list holds the same object.
				if( this.Composite.Composites.Count == 1 )
				{
					Composite.Description = ((UndoItem)Composite.Composites[0]).Description;
				}
				// A fresh pending item is needed so that later addXToComposite calls do not change
				// the record that was just pushed.
				Composite = new UndoItem( "Remove\nComposite\n" , "\"" + Params.resTranslate("Remove Selection") + "\"" );
				this.doCommon();
			}
		}

		/// <summary>
		/// Abandons any collected children without pushing them, so nothing reaches undoList.
		/// </summary>
		public void resetComposite()
		{
			isDoingComposite = false;
			Composite = new UndoItem( "Remove\nComposite\n" , "\"" + Params.resTranslate("Remove Selection") + "\"" );
		}

		/// <summary>
		/// Returns "" for an empty history; updateButtons calls this only when canUndo is true.
		/// </summary>
		public String getNextUndoDescription()
		{
			if( undoList.Count == 0 )
			{
				return "";
			}
			return((UndoItem)this.undoList[undoList.Count-1]).Description;
		}

		public String getNextRedoDescription()
		{
			if( redoList.Count == 0 )
			{
				return "";
			}
			return((UndoItem)this.redoList[redoList.Count-1]).Description;
		}


		// ------------------------------------------------------------------ undo
		public void undo()
		{
			// An empty history makes undo a no-op.
			if( undoList.Count == 0 )
			{
				return;
			}
			String DELIM = "\n";
			String item1 = null,item2 = null;
			ArrayList args = new ArrayList();
			// The top item moves to redoList and the buttons are refreshed before the change is
			// applied, so the item has already left undoList even if applying it throws.
			UndoItem itemtorestore = (UndoItem)undoList[undoList.Count-1];
			undoList.RemoveAt(undoList.Count-1);
			redoList.Add(itemtorestore);
			// The redo list is capped by dropping its oldest entry, the same way doCommon caps
			// undoList.
			if (redoList.Count > capacity)
				redoList.RemoveAt(0);
			pendingDebugItem = itemtorestore;
			this.updateButtons();

			// The first token is the verb and the second is the item kind; the remaining tokens
			// are the record's arguments.
			SupportClass.Tokenizer strtok = new SupportClass.Tokenizer(itemtorestore.UndoString,DELIM);
			if (strtok.HasMoreTokens())
				item1 = strtok.NextToken();
			if (strtok.HasMoreTokens())
				item2 = strtok.NextToken();

			// Remove, Paste and Change are handed the whole item because their handlers
			// re-tokenise it and read its children. These calls sit outside the try, so an
			// UndoRedoException from them reaches the caller.
			if( item1.Equals("Remove") )
			{
				undoRemove( itemtorestore );
				return;
			}
			else if( item1.Equals("Paste") )
			{
				this.undoPaste( itemtorestore );
				return;
			}
			else if( item1.Equals("Change") )
			{
				undoChange( itemtorestore );
				return;
			}
			
			while (strtok.HasMoreTokens())
				args.Add(strtok.NextToken());

			if (item1 == null || item2 == null)
				throw new UndoRedoException("");

			// Only the Add path runs inside the try; a failure is logged with a timestamp and the
			// pending item's description, after the item has already been moved to redoList.
			try
			{
				if (item1.Equals("Add"))
					this.undoAdd(item2, args);
			}
			catch( UndoRedoException ue )
			{
				Params.log( DateTime.Now.ToString() + " (UndoRedoManager.cs) undo(): " + ue.Message );
				Params.log( "    Item description is: " + ( pendingDebugItem == null ? "null" : pendingDebugItem.Description) );

				Params.dbPriOut("undo redo exception was caught! " + ue.Message, 3);
			}
		}

		/// <summary>
		/// A Composite recurses over its children, each of which deletes one pasted frame or
		/// connection; the composite's own arguments are not used here.
		/// </summary>
		private void undoPaste( UndoItem _undoitem )
		{
			String DELIM = "\n";
			SupportClass.Tokenizer strtok = new SupportClass.Tokenizer(_undoitem.UndoString,DELIM);
			strtok.NextToken(); // Paste
			String itemname = strtok.NextToken(); // itemname
			ArrayList args = new ArrayList();
			while (strtok.HasMoreTokens())
				args.Add(strtok.NextToken());
			if( itemname.Equals("Composite") )
			{
				foreach( UndoItem ui in _undoitem.Composites )
				{
					this.undoPaste( ui );
				}
			}
			else if( itemname.Equals("Frame") )
			{
				// Looks up the frame by the nativeID stored in Pasted, then removes it from panel2
				// and drops its name mapping, just as undoAdd does for a frame.
				FrameIconComponent fic = MainApp.stringToFrameIconComponent((string)args[0]);
				if (fic == null)
					throw new UndoRedoException("");
				MainApp.panel2.Controls.Remove( fic );
				MainApp.removeNameMapping( fic.GetDisplayTitle() );
				return;
			}
			else if( itemname.Equals("Connection") )
			{
				// Returning right after Remove ends the enumeration as soon as the collection
				// changes, and removes only the first match; when nothing matches, nothing happens
				// and no exception is thrown.
				foreach( Connection con in MainApp.theConnections )
				{
					String l = con.sourceComponent.nativeID;
					String r = con.destComponent.nativeID;
					String u = con.StartArea.ToString();
					if( l.Equals( (string)args[0] ) && 
						r.Equals( (string)args[1] ) && 
						u.Equals( (string)args[2] ) )
					{
						MainApp.theConnections.Remove( con );
						MainApp.updateAllCanvasConnectionFlags();
						return;
					}
				}
			}
		}

		/// <summary>
		/// Writes back the old values recorded by the Changed methods; redoChange mirrors this with
		/// the new values. Each kind reads its arguments from fixed positions in the record.
		/// </summary>
		private void undoChange( UndoItem _undoitem )
		{
			String DELIM = "\n";
			SupportClass.Tokenizer strtok = new SupportClass.Tokenizer(_undoitem.UndoString,DELIM);
			strtok.NextToken(); // Change
			String itemname = strtok.NextToken(); // itemname
			ArrayList args = new ArrayList();
			while (strtok.HasMoreTokens())
				args.Add(strtok.NextToken());

			if( itemname.Equals("Action") )
			{
				// The record must carry exactly 8 arguments. The first action whose Name equals
				// args[0] receives the old attributes, code and id, and a frame with no such
				// action throws.
				if (args.Count != this.CHANGEACTIONCOUNT)
					throw new UndoRedoException("");
				FrameIconComponent fic = this.MainApp.stringToFrameIconComponent((string)args[1]);
				if (fic == null)
					throw new UndoRedoException("");
				for (int i=0; i<fic.actionList.Count; i++)
				{
					ActionListObject alo = (ActionListObject)fic.actionList[i];
					if( alo.Name.Equals( (String)args[0] ) )
					{
						alo.Attributes = (String)args[2];
						alo.AssociatedCode = (String)args[3];
						alo.Identification = (String)args[4];
						fic.CallCalculateBoxSizeAndRedrawActions();
						return;
					}
				}
				throw new UndoRedoException("");
			}
			else if( itemname.Equals("Event") )
			{
				// Old type, attributes, code and text are each mapped from the " " placeholder
				// back to null before being written to the canvas.
				if (args.Count != this.CHANGEEVENTCOUNT)
					throw new UndoRedoException("Wrong number of arguments to undo 'change event' method: " + args.Count);
				FrameIconComponent fic = this.MainApp.stringToFrameIconComponent((string)args[2]);
				MyCanvas mc = fic.getCanvasFromPartNum( int.Parse((String)args[3]) );
				if (fic == null || mc == null)
					throw new UndoRedoException("");
				// Both sides are typed String, so == compares the text rather than the references.
				if ((String)args[ 1 ] == " ")
				{
					mc.OutputType = null;
				}
				else
				{
					mc.OutputType = (string)args[1];
				}
				if ((String)args[ 4 ] == " ")
				{
					mc.OutputAttr = null;
				}
				else
				{
					mc.OutputAttr = (string)args[4];
				}
				if ((String)args[ 5 ] == " ")
				{
					mc.OutputCode = null;
				}
				else
				{
					mc.OutputCode = (string)args[5];
				}
				if ((String)args[ 6 ] == " ")
				{
					mc.OutputText = null;
				}
				else
				{
					mc.OutputText = (string)args[6];
				}
				fic.RestoreText( mc );
				return;
			}
			else if( itemname.Equals("Comment") )
			{
				// Restores the old comment at args[2] and args[3], then RestoreText redraws the
				// canvas.
				if ( args.Count != CHANGECOMMENTCOUNT)
					throw new UndoRedoException("Wrong number of arguments to undo method");
				FrameIconComponent fic = this.MainApp.stringToFrameIconComponent((string)args[0]);
				MyCanvas mc = fic.getCanvasFromPartNum( int.Parse((String)args[1]) );
				if (fic == null || mc == null)
					throw new UndoRedoException("");
				mc.Comment = ((String)args[2]);
				mc.CommentOutputText = ((String)args[3]);

				fic.RestoreText( mc );
				return;
			}
			else if( itemname.Equals("FrameDisplayName") )
			{
				// The old display name is at args[1]; this kind has no count check.
				FrameIconComponent fic = this.MainApp.stringToFrameIconComponent((string)args[0]);
				if (fic == null )
					throw new UndoRedoException("");
				fic.SetDisplayTitle((String)args[1]);
				return;
			}
			else if( itemname.Equals("FrameSize") )
			{
				// Restores the previous width and height from args[1] and args[2].
				FrameIconComponent fic = this.MainApp.stringToFrameIconComponent((string)args[0]);
				if (fic == null )
					throw new UndoRedoException("");
				Size s = new Size( Convert.ToInt32( (string)args[1] ) , Convert.ToInt32((string)args[2]));
				fic.setSize( s );
				return;
			}
			else if( itemname.Equals("FrameLocation") )
			{
				if (args.Count != this.CHANGEFRAMELOCATIONCOUNT)
					throw new UndoRedoException("");
				FrameIconComponent fic = this.MainApp.stringToFrameIconComponent((string)args[0]);
				if (fic == null )
					throw new UndoRedoException("");
				// Negates the stored offset, so a move of (15, -8) is reversed with translate(-15,
				// 8).
				Point p = new Point( -1*Convert.ToInt32( (string)args[1] ) , -1*Convert.ToInt32((string)args[2]));
				fic.translate( p );
				return;
			}
			else if( itemname.Equals("FrameLocationComposite") )
			{
				// Each child reverses one frame move; because translations add up, the order of
				// the children does not change the final positions.
				foreach( UndoItem ui in _undoitem.Composites )
				{
					undoChange( ui );
				}
				return;
			}
		}

		/*
		 *  private void undoAdd( String _item , ArrayList _args )
		 *
		 *  This undo method will reverse the insertion of an item identified by _item
		 *  or identified by the first string in an UndoString. The rest of the UndoString
		 *  is passed as an arraylist of arguments for the inserted item. The arguments are
		 *  used for retrieving the original item and removing it.
		 *
		 *  Indata:
		 *  _item   : Used to identify the type of object to be removed.           Is the first string in an UndoString.
		 *  _args   : Used to uniquely identify the object to be removed.           Is the rest of the strings in an UndoString.
		 *  
		 */
		private void undoAdd( String _item , ArrayList _args )
		{
			// Removes only the frame control and its name mapping; connections and contents are
			// not touched in this branch.
			if( _item.Equals("FrameIconComponent") )
			{
				if (_args.Count != this.ADDFRAMECOUNT)
					throw new UndoRedoException("");
				FrameIconComponent fic = MainApp.stringToFrameIconComponent((string)_args[0]);
				if (fic == null)
					throw new UndoRedoException("");
				MainApp.panel2.Controls.Remove( fic );
				MainApp.removeNameMapping( fic.GetDisplayTitle() );
				return;
			}
			else if( _item.Equals("Action") )
			{
				// Matches on object type name rather than the stored index, so the first action of
				// that type is removed. A media or x-ray action also triggers a refresh of the
				// external file lists after the list changes.
				if (_args.Count != this.ADDACTIONCOUNT)
					throw new UndoRedoException("");
				FrameIconComponent fic = MainApp.stringToFrameIconComponent((string)_args[0]);
				if (fic == null)
					throw new UndoRedoException("");
				for( int i=0;i<fic.actionList.Count;i++)
				{
					ActionListObject alo = (ActionListObject)fic.actionList[i];
					if( alo.Name.Equals(_args[1]) )
					{
						fic.actionList.Remove(alo);
						fic.CallCalculateBoxSizeAndRedrawActions();


						if (alo.Name.Equals("MediaAction") || alo.Name.Equals("XRayAction"))
							ExternalFileManager.get().updateFileLists ();

						return;
					}
				}
				throw new UndoRedoException("");
			}
			else if( _item.Equals("Connection") )
			{
				// Uses the same three-part match as undoPaste, but here a missing connection
				// throws.
				if (_args.Count != this.ADDCONNECTIONCOUNT)
					throw new UndoRedoException("");
				foreach( Connection con in MainApp.theConnections )
				{
					String l = con.sourceComponent.nativeID;
					String r = con.destComponent.nativeID;
					String u = con.StartArea.ToString();
					if( l.Equals( (string)_args[0] ) && 
						r.Equals( (string)_args[1] ) && 
						u.Equals( (string)_args[2] ) )
					{
						MainApp.theConnections.Remove( con );
						MainApp.updateAllCanvasConnectionFlags();
						return;
					}
				}
				throw new UndoRedoException("");
			}
			else if( _item.Equals("Comment") )
			{
				// Clears both comment fields, and Invalidate repaints the canvas.
				if (_args.Count != this.ADDCOMMENTCOUNT)
					throw new UndoRedoException("");
				FrameIconComponent fic = MainApp.stringToFrameIconComponent((string)_args[0]);
				MyCanvas cv = fic.getCanvasFromPartNum( int.Parse((string)_args[1]) );
				if (fic == null || cv == null)
					throw new UndoRedoException("");
				cv.Comment = (null);
				cv.CommentOutputText = (null);
				cv.Invalidate();
				return;
			}
		    else if( _item.Equals("Event") )
			{
				// In an event record the frame is at args[1] and the field at args[2]; all four
				// output values are cleared before RestoreText redraws.
				if (_args.Count != this.ADDEVENTCOUNT)
					throw new UndoRedoException("");
				FrameIconComponent fic = MainApp.stringToFrameIconComponent((string)_args[1]);
				MyCanvas cv = fic.getCanvasFromPartNum( int.Parse((string)_args[2]) );
				if (fic == null || cv == null)
					throw new UndoRedoException("");
				cv.OutputCode = null;
				cv.OutputText = null;
				cv.OutputAttr = null;
				cv.OutputType = null;

				fic.RestoreText( cv );
				return;
			}
			else if( _item.Equals("Output") )
			{
				// Removes the canvas from the frame's controls and outputEvents and decrements the
				// counter; unlike redoRemove for an output, it does not renumber fields or adjust
				// connections.
				if (_args.Count != this.ADDOUTPUTCOUNT)
					throw new UndoRedoException("");
				FrameIconComponent fic = MainApp.stringToFrameIconComponent((string)_args[0]);
				MyCanvas cv = fic.getCanvasFromPartNum( int.Parse((string)_args[1]) );
				fic.Controls.Remove(cv );
				fic.outputEvents.Remove( cv );
				fic.decOutputCounter();
				fic.CallCalculateBoxSizeAndRedrawActions();
			}
		}

		/*
		 *  private void undoRemove( UndoItem _undoitem )
		 *
		 *  This method will reverse the removal of an item by re-inserting the item. Every item that can
		 *  be removed can be identified in the UndoString which is passed as parameter. 
		 *
		 *  Indata:
		 *  _undoitem   :   Contains the string that uniquely identifies a removal.
		 */
		private void undoRemove( UndoItem _undoitem )
		{
			String DELIM = "\n";
			SupportClass.Tokenizer strtok = new SupportClass.Tokenizer(_undoitem.UndoString,DELIM);
			strtok.NextToken(); // Remove
			String itemname = strtok.NextToken(); // itemname
			ArrayList args = new ArrayList();
			while (strtok.HasMoreTokens())
				args.Add(strtok.NextLine());

			// Frames are restored first, then output fields, then connections, because connections
			// and field-level items look up frames and canvases that must already exist again.
			if( itemname.Equals("Composite") )
			{
				foreach( UndoItem ui in _undoitem.Composites )
				{
					if( ui.UndoString.StartsWith( "Remove\nFrame" ) )
					{
						undoRemove(ui);
					}
				}
				foreach( UndoItem ui in _undoitem.Composites )
				{
					if( ui.UndoString.StartsWith( "Remove\nOutput" ) )
					{
						undoRemove(ui);
					}
				}
				foreach( UndoItem ui in _undoitem.Composites )
				{
					if( ui.UndoString.StartsWith( "Remove\nConnection" ) )
					{
						undoRemove(ui);
					}
				}
				// This pass restores the remaining removals, such as actions, events and comments.
				// Change records also arrive here, but their kind "FrameLocation" matches no
				// branch in undoRemove, so they have no effect until the last pass.
				foreach( UndoItem ui in _undoitem.Composites )
				{
					if( ui.UndoString.StartsWith( "Remove\nFrame" ) ||
						ui.UndoString.StartsWith( "Remove\nOutput" )  ||
						ui.UndoString.StartsWith( "Remove\nConnection" ) )
					{
						// do nothing
					}
					else
					{
						undoRemove(ui);
					}
				}

				// Reverses composite moves only after the frames have been recreated, then
				// repaints the panel and redraws all connections once.
				foreach( UndoItem ui in _undoitem.Composites )
				{
					if( ui.UndoString.StartsWith( "Change\nFrameLocation" ) )
					{
						undoChange( ui );
					}
				}
				MainApp.panel2.Invalidate();
				MainApp.panel2.Update();
				MainApp.drawAllConnections();
			}
			else if( itemname.Equals("Frame") )
			{
				// Requires exactly five arguments; the stored absolute position is turned back
				// into a panel-relative one before createFrame is called.
				if (args.Count != this.REMOVEFRAMECOUNT)
					throw new UndoRedoException("Undo Remove Frame threw exception!");
				int x =  Convert.ToInt32( (string)args[1] );
				int y = Convert.ToInt32( (string)args[2] );
				Point relPos = MainApp.getRelPosition( new Point( x , y ) );
				FrameIconComponent fic = MainApp.createFrame( (string)args[0] , relPos.X , relPos.Y );
				if (fic == null)
					throw new UndoRedoException("Undo Remove Frame threw Exception!");
				MainApp.panel2.Controls.Add( fic );
				fic.SetDisplayTitle( (string)args[4] );
				// Calls addOutput once for each stored output beyond three, so a stored count of 5
				// makes two calls and a count of 3 or less makes none.
				int _count = int.Parse((string)args[3]);
				for (int x1 = 0; x1 < _count-3; x1++)
				{
					fic.addOutput();
				}
				// Children are replayed after the outputs exist, so that events and comments find
				// their canvases; action children come in ascending index order, so each insert
				// position is already valid.
				foreach( UndoItem ui in _undoitem.Composites )
				{
					undoRemove(ui);
				}
				fic.CallCalculateBoxSizeAndRedrawActions();
			}
			else if( itemname.Equals("Event") ) 
			{
				if (args.Count != this.REMOVEEVENTCOUNT)
					throw new UndoRedoException("Undo Remove Event threw exception");
				// Writes back all four stored output values, then refreshes the connection flags
				// on every canvas.
				FrameIconComponent fic = MainApp.stringToFrameIconComponent((string)args[0]);
				MyCanvas mc = fic.getCanvasFromPartNum( Convert.ToInt32( (string)args[1] ) );
				if (fic == null || mc == null)
					throw new UndoRedoException("");
				mc.OutputType = ((string)args[2]);
				mc.OutputAttr = ((string)args[3]);
				mc.OutputCode = ((string)args[4]);
				mc.OutputText = ((string)args[5]);

				fic.RestoreText( mc );
				MainApp.updateAllCanvasConnectionFlags();
				return;
			}
			else if( itemname.Equals("Action") )
			{
				// The index may equal the list count, which appends, but may not exceed it; with
				// three actions, index 3 appends and index 1 inserts and shifts the later ones.
				if (args.Count != this.REMOVEACTIONCOUNT)
					throw new UndoRedoException("fel count: " + args.Count);
				FrameIconComponent fic = MainApp.stringToFrameIconComponent((string)args[0]);
				if (fic == null)
					throw new UndoRedoException("FrameIconComponent does not exist");
				int actionListIndex = Convert.ToInt32((string)args[2]);
				if (fic.actionList.Count < actionListIndex)
					throw new UndoRedoException("wrong index");
				
				// Passes the stored fields to the constructor in the order name, identification,
				// code, attributes, the reverse of how they are stored after the index.
				ActionListObject erAlo = new ActionListObject((string)args[1] , (string)args[5] , (string)args[4] , (string)args[3]);

				// For media and x-ray actions, the attributes are unpacked into a scenario element
				// with Params.isPasting set only during that call. Attributes, code and id are
				// then taken from the element, and the element is disposed.
				if (erAlo.Name.Equals("MediaAction") || erAlo.Name.Equals("XRayAction"))
				{
					ScenarioElement item = ScenEdit.getScenarioElement(erAlo.Name);
					if (item != null)
					{
						Params.isPasting = true;
						item.UnPackAttributes (erAlo.Attributes);
						Params.isPasting = false;
						erAlo.Attributes = item.getAttributes ();
						erAlo.AssociatedCode = item.getAssociatedCode ();
						erAlo.Identification =  item.getIdentification ();
						item.Dispose ();
					}
				}

				if (fic.actionList.Count == actionListIndex)
					fic.actionList.Add(erAlo);
				else
					fic.actionList.Insert( actionListIndex , erAlo );
				fic.CallCalculateBoxSizeAndRedrawActions();
				return;
			}
			else if( itemname.Equals("Connection") )
			{
				if (args.Count != this.REMOVECONNECTIONCOUNT)
					throw new UndoRedoException("Undo Remove Connection threw exception");
				FrameIconComponent start = MainApp.stringToFrameIconComponent( (string)args[0] );
				FrameIconComponent end = MainApp.stringToFrameIconComponent( (string)args[1] );
				// Rebuilds the connection from both ends, the StartArea number and the Label/Line
				// flag, then adds it through MainApp.
				Connection con = new Connection( start , end , Convert.ToInt32( (string)args[2] ) , 1 , ( (string)args[3] ).Equals("Label") ? true : false );
				MainApp.addConnection(con);
				MainApp.updateAllCanvasConnectionFlags();
				return;
			}
			else if( itemname.Equals("Comment") )
			{
				if (args.Count != this.REMOVECOMMENTCOUNT)
					throw new UndoRedoException("Undo Remove Comment threw exception!");
				// Restores both comment fields onto the numbered output canvas and repaints it.
				FrameIconComponent fic = MainApp.stringToFrameIconComponent( (string)args[0] );
				MyCanvas cv = fic.getCanvasFromPartNum(Convert.ToInt32( (string)args[1] ) );
				if (fic == null)
					throw new UndoRedoException("");
				cv.Comment = ((String)args[2]);
				cv.CommentOutputText = ((String)args[3]);
				cv.Invalidate();
				return;
			}
			else if( itemname.Equals("Output") )
			{
				// Recreates the output field at its stored number with insertOutputField before
				// writing back any comment stored with it. Any child items are replayed
				// afterwards.
				if (args.Count < this.REMOVEOUTPUTCOUNT)
					throw new UndoRedoException("Undo Remove Output threw exception. too few arguments stored.");
				FrameIconComponent fic = MainApp.stringToFrameIconComponent( (string)args[0] );
				if (fic == null)
					throw new UndoRedoException("null reference in Undo Remove Output");
				int outputfield = int.Parse((string)args[1]);
				fic.insertOutputField( outputfield );
				MyCanvas cv = fic.getCanvasFromPartNum( outputfield );
				if( args.Count > this.REMOVEOUTPUTCOUNT )
				{
					cv.Comment = (String)args[2];
					cv.CommentOutputText = ((String)args[3]);
				}
				foreach( UndoItem ui in _undoitem.Composites )
				{
					undoRemove(ui);
				}
			}
		}
		#endregion items to support the behavior of the undo/redo button

		// ------------------------------------------------------------------ redo
		public void redo()
		{
			// An empty redo history makes redo a no-op.
			if( redoList.Count == 0 )
			{
				return;
			}
			String DELIM = "\n";
			String item1 = null,item2 = null;
			ArrayList args = new ArrayList();
			// The item moves back onto undoList, capped at capacity, before it is applied,
			// mirroring undo.
			UndoItem itemtoredo = (UndoItem)redoList[redoList.Count-1];
			String undoitem = itemtoredo.UndoString;
			redoList.RemoveAt(redoList.Count-1);
			undoList.Add(itemtoredo);
			if (undoList.Count > capacity)
				undoList.RemoveAt(0);
			// for debug
			pendingDebugItem = itemtoredo;
			this.updateButtons();
			SupportClass.Tokenizer strtok = new SupportClass.Tokenizer( undoitem , DELIM );
			if (strtok.HasMoreTokens())
				item1 = strtok.NextToken();
			if (strtok.HasMoreTokens())
				item2 = strtok.NextToken();

			// Every verb is dispatched inside the try here, so an UndoRedoException is logged
			// rather than rethrown; unlike undo, the log does not include the item's description.
			try
			{
				if( item1.Equals("Remove") )
				{
					this.redoRemove(itemtoredo);
				}
				else if( item1.Equals("Paste") )
				{
					this.redoPaste(itemtoredo);
				}
				else if( item1.Equals("Change") )
				{
					redoChange( itemtoredo );
				}
				else 
				{
					while (strtok.HasMoreTokens())
						args.Add(strtok.NextToken());

					if (item1 == null || item2 == null)
						throw new UndoRedoException("");
				
					if (item1.Equals("Add"))
						this.redoAdd(item2,args);
				}
			}
			catch( UndoRedoException ue )
			{
				Params.log( DateTime.Now.ToString() + " (UndoRedoManager.cs) redo(): " + ue.Message );
				Params.dbPriOut("undo redo exception was caught! " + ue.Message, 3);
			}
		}

		/// <summary>
		/// Acts only on a Composite record and pastes again from its stored text; the children are
		/// ignored because the new paste creates its own items.
		/// </summary>
		private void redoPaste( UndoItem _undoitem )
		{
			String DELIM = "\n";
			SupportClass.Tokenizer strtok = new SupportClass.Tokenizer(_undoitem.UndoString,DELIM);
			strtok.NextToken(); // Paste
			String itemname = strtok.NextToken(); // itemname
			if( itemname.Equals("Composite") )
			{
				// "Paste\nComposite\n" is 16 characters long, so Substring(16) returns exactly the
				// _desc that Pasted stored.
				int i = ("Paste\nComposite\n").Length; // remove the preceding Paste Composite information and keep the rest.
				String actualString = _undoitem.UndoString.Substring(i);
				this.MainApp.pasteFromString( actualString );
			}
		}

		private void redoAdd( String _item , ArrayList _args )
		{
			if( _item.Equals("FrameIconComponent") )
			{
				// Parses x and y from args[1] and args[2], converts them with getRelPosition, and
				// recreates the frame under the stored name.
				if (_args.Count != this.ADDFRAMECOUNT)
					throw new UndoRedoException("Redo Add Frame threw connection");
				Point relPoint = new Point( int.Parse( (string)_args[1] ) , int.Parse( (string)_args[2] ) );
				Point relPos = MainApp.getRelPosition( relPoint );
				FrameIconComponent fic = MainApp.createFrame( (string)_args[0] , relPos.X , relPos.Y );
				if (fic == null)
					throw new UndoRedoException("");
				MainApp.panel2.Controls.Add( fic );
				return;
			}
			else if( _item.Equals("Comment") )
			{
				if (_args.Count != this.ADDCOMMENTCOUNT)
					throw new UndoRedoException("");
				// Looks up the output canvas by field number and writes back the comment and its
				// output text.
				FrameIconComponent fic = MainApp.stringToFrameIconComponent( (string)_args[0] );
				MyCanvas cv = fic.getCanvasFromPartNum(Convert.ToInt32( (string)_args[1] ) );
				if (fic == null)
					throw new UndoRedoException("");
				cv.Comment = ((String)_args[2]);

				cv.CommentOutputText = ((String)_args[3]);
				cv.Invalidate();
				return;
			}
			else if( _item.Equals("Action") )
			{
				if (_args.Count != this.ADDACTIONCOUNT)
					throw new UndoRedoException("");
				FrameIconComponent fic = MainApp.stringToFrameIconComponent((string)_args[0]);
				if (fic == null)
					throw new UndoRedoException("");
				// Uses the same constructor order as undoRemove: name, id, code, attributes. Media
				// and x-ray actions are refreshed through a scenario element in the same way.
				ActionListObject erAlo = new ActionListObject( (string)_args[1] , (string)_args[4] , (string)_args[3] , (string)_args[2]);

				if (erAlo.Name.Equals("MediaAction") || erAlo.Name.Equals("XRayAction"))
				{
					ScenarioElement item = ScenEdit.getScenarioElement(erAlo.Name);
					if (item != null)
					{
						Params.isPasting = true;
						item.UnPackAttributes (erAlo.Attributes);
						Params.isPasting = false;
						erAlo.Attributes = item.getAttributes ();
						erAlo.AssociatedCode = item.getAssociatedCode ();
						erAlo.Identification =  item.getIdentification ();
						item.Dispose ();
					}
				}

				// ArrayList.Insert throws ArgumentOutOfRangeException when the stored index
				// exceeds the list count; that is not an UndoRedoException, so the catch in redo
				// does not handle it.
				fic.actionList.Insert(int.Parse((string)_args[5]),erAlo);
				fic.CallCalculateBoxSizeAndRedrawActions();
				return;
			}
			else if( _item.Equals("Event") )
			{
				if (_args.Count != this.ADDEVENTCOUNT)
					throw new UndoRedoException("");
				// The frame is at args[1] and the field at args[2]; the type at args[0] and the
				// values at args[3..5] are written back.
				FrameIconComponent fic = MainApp.stringToFrameIconComponent((string)_args[1]);
				MyCanvas cv = fic.getCanvasFromPartNum( Convert.ToInt32( (string)_args[2] ) );
				if (fic == null)
					throw new UndoRedoException("");
				cv.OutputType = ((string)_args[0]);
				cv.OutputAttr = ((string)_args[3]);
				cv.OutputCode = ((string)_args[4]);
				cv.OutputText = ((string)_args[5]);

				fic.RestoreText( cv );
				return;
			}
			else if( _item.Equals("Output") )
			{
				if (_args.Count != this.ADDOUTPUTCOUNT)
					throw new UndoRedoException("");
				FrameIconComponent fic = MainApp.stringToFrameIconComponent((string)_args[0]);
				// Adds a new output through addOutput; the stored field number is only validated
				// as part of the argument count.
				fic.addOutput();
				return;
			}
			else if( _item.Equals("Connection") )
			{
				if (_args.Count != this.ADDCONNECTIONCOUNT)
					throw new UndoRedoException("");
				FrameIconComponent start = MainApp.stringToFrameIconComponent( (string)_args[0] );
				FrameIconComponent end = MainApp.stringToFrameIconComponent( (string)_args[1] );
				// Rebuilds the connection exactly as undoRemove does for a removed connection.
				Connection con = new Connection( start , end , Convert.ToInt32( (string)_args[2] ) , 1 , ( (string)_args[3] ).Equals("Label") ? true : false );
				MainApp.addConnection(con);
				MainApp.updateAllCanvasConnectionFlags();
			}
		}

		/// <summary>
		/// Applies the new values recorded by the Changed methods, reading the positions that
		/// undoChange skips.
		/// </summary>
		private void redoChange( UndoItem _undoitem )
		{
			String DELIM = "\n";
			SupportClass.Tokenizer strtok = new SupportClass.Tokenizer( _undoitem.UndoString,DELIM);
			strtok.NextToken(); // Change
			String itemname = strtok.NextToken(); // itemname
			ArrayList args = new ArrayList();
			while (strtok.HasMoreTokens())
				args.Add(strtok.NextToken());

			// The first action whose Name equals args[0] receives the new attributes, code and id
			// from args[5..7].
			if( itemname.Equals("Action") )
			{
				if (args.Count != this.CHANGEACTIONCOUNT)
					throw new UndoRedoException("");
				FrameIconComponent fic = this.MainApp.stringToFrameIconComponent((string)args[1]);
				if (fic == null)
					throw new UndoRedoException("");
				for (int i=0; i<fic.actionList.Count; i++)
				{
					ActionListObject alo = (ActionListObject)fic.actionList[i];
					if( alo.Name.Equals( (String)args[0] ) )
					{
						alo.Attributes = (String)args[5];
						alo.AssociatedCode = (String)args[6];
						alo.Identification = (String)args[7];
						fic.CallCalculateBoxSizeAndRedrawActions();
						return;
					}
				}
				throw new UndoRedoException("");
			}
			else if( itemname.Equals("Event") )
			{
				// The new type at args[0] and the new values at args[7..9] are written, with " "
				// again mapped to null.
				if (args.Count != this.CHANGEEVENTCOUNT)
					throw new UndoRedoException("Wrong number of arguments to undo method");
				FrameIconComponent fic = this.MainApp.stringToFrameIconComponent((string)args[2]);
				MyCanvas mc = fic.getCanvasFromPartNum( int.Parse((String)args[3]) );
				if (fic == null || mc == null)
					throw new UndoRedoException("");
				if ((String)args[ 0 ] == " ")
				{
					mc.OutputType = null;
				}
				else
				{
					mc.OutputType = (string)args[0];
				}
				if ((String)args[ 7 ] == " ")
				{
					mc.OutputAttr = null;
				}
				else
				{
					mc.OutputAttr = (string)args[7];
				}
				if ((String)args[ 8 ] == " ")
				{
					mc.OutputCode = null;
				}
				else
				{
					mc.OutputCode = (string)args[8];
				}
				if ((String)args[ 9 ] == " ")
				{
					mc.OutputText = null;
				}
				else
				{
					mc.OutputText = (string)args[9];
				}

				fic.RestoreText( mc );
				return;
			}
			else if( itemname.Equals("Comment") )
			{
				// Writes the new comment and its output text from args[4] and args[5].
				if (args.Count != this.CHANGECOMMENTCOUNT)
					throw new UndoRedoException("Wrong number of arguments to undo method");
				FrameIconComponent fic = this.MainApp.stringToFrameIconComponent((string)args[0]);
				MyCanvas mc = fic.getCanvasFromPartNum( int.Parse((String)args[1]) );
				if (fic == null || mc == null)
					throw new UndoRedoException("");
				mc.Comment = ((String)args[4]);
				mc.CommentOutputText = ((String)args[5]);

				fic.RestoreText( mc );
				return;
			}
			else if( itemname.Equals("FrameDisplayName") )
			{
				// Applies the new display name from args[2].
				FrameIconComponent fic = this.MainApp.stringToFrameIconComponent((string)args[0]);
				if (fic == null)
					throw new UndoRedoException("");
				fic.SetDisplayTitle((String)args[2]);
			}
			else if( itemname.Equals("FrameSize") )
			{
				// Applies the new width and height from args[3] and args[4].
				FrameIconComponent fic = this.MainApp.stringToFrameIconComponent((string)args[0]);
				if (fic == null )
					throw new UndoRedoException("");
				Size s = new Size( Convert.ToInt32( (string)args[3] ) , Convert.ToInt32((string)args[4]));
				fic.setSize( s );
			}
			else if( itemname.Equals("FrameLocation") )
			{
				// Applies the stored offset as it is, with no argument-count check in this
				// direction.
				FrameIconComponent fic = this.MainApp.stringToFrameIconComponent((string)args[0]);
				if (fic == null)
					throw new UndoRedoException("");
				Point p = new Point( Convert.ToInt32( (string)args[1] ) , Convert.ToInt32((string)args[2]));
				fic.translate( p );
			}
			else if( itemname.Equals("FrameLocationComposite") )
			{
				foreach( UndoItem ui in _undoitem.Composites )
				{
					redoChange( ui );
				}
			}
		}

		private void redoRemove( UndoItem _undoitem )
		{
			String DELIM = "\n";
			SupportClass.Tokenizer strtok = new SupportClass.Tokenizer(_undoitem.UndoString,DELIM);
			strtok.NextToken(); // Remove
			String itemname = strtok.NextToken(); // itemname
			ArrayList args = new ArrayList();
			while (strtok.HasMoreTokens())
				args.Add(strtok.NextToken());

			// Connections are removed first and events second, so both happen before the third
			// pass removes frames; the event handler still looks its frame up with
			// stringToFrameIconComponent.
			if( itemname.Equals("Composite") )
			{
				foreach( UndoItem ui in _undoitem.Composites )
				{
					if( ui.UndoString.StartsWith( "Remove\nConnection" ) )
					{
						redoRemove(ui);
					}
				}
				foreach( UndoItem ui in _undoitem.Composites )
				{
					if( ui.UndoString.StartsWith( "Remove\nEvent" ) )
					{
						redoRemove(ui);
					}
				}
				// Change records reaching redoRemove match no branch, so they have no effect here;
				// the next pass applies them through redoChange.
				foreach( UndoItem ui in _undoitem.Composites )
				{
					if( ui.UndoString.StartsWith( "Remove\nConnection" ) ||
						ui.UndoString.StartsWith( "Remove\nEvent" ) )
					{
						// do nothing
					}
					else
					{
						redoRemove(ui);
					}
				}
				foreach( UndoItem ui in _undoitem.Composites )
				{
					if( ui.UndoString.StartsWith( "Change\nFrameLocation" ) )
					{
						redoChange( ui );
					}
				}
				// Refreshes the connection flags on every canvas once, after all removals are
				// done.
				this.MainApp.updateAllCanvasConnectionFlags();
			}
			else if( itemname.Equals("Frame") )
			{
				// Removes the frame itself, without replaying its children, and refreshes the
				// external file lists.
				FrameIconComponent fic = MainApp.stringToFrameIconComponent((string)args[0]);
				if (fic == null)
					throw new UndoRedoException("");
				MainApp.panel2.Controls.Remove( fic );
				MainApp.removeNameMapping( fic.GetDisplayTitle() );
				ExternalFileManager.get().updateFileLists ();
				return;
			}
			else if( itemname.Equals("Action") )
			{
				// Removes by stored index rather than by name; the index must be below the list
				// count. The file-list refresh for a media or x-ray action is called before the
				// entry is removed.
				if (args.Count != this.REMOVEACTIONCOUNT)
					throw new UndoRedoException("");
				FrameIconComponent fic = MainApp.stringToFrameIconComponent((string)args[0]);
				int indexInList = Convert.ToInt32((string)args[2]);
				if (indexInList >= fic.actionList.Count)
					throw new UndoRedoException("");
				if( fic.actionList[indexInList] != null )
				{
					if (((ActionListObject)fic.actionList[indexInList]).Name.Equals("MediaAction") || 
						((ActionListObject)fic.actionList[indexInList]).Name.Equals("XRayAction") )
					{
						ExternalFileManager.get().updateFileLists ();
					}
				}
				fic.actionList.RemoveAt(indexInList);
				fic.CallCalculateBoxSizeAndRedrawActions();
				return;
			}
			else if( itemname.Equals("Event") )
			{
				// Clears all four output values on the canvas, then redraws it.
				if (args.Count != REMOVEEVENTCOUNT)
					throw new UndoRedoException("");
				FrameIconComponent fic = MainApp.stringToFrameIconComponent((string)args[0]);
				MyCanvas mc = fic.getCanvasFromPartNum( Convert.ToInt32( (string)args[1] ) );
				if (fic == null || mc == null)
					throw new UndoRedoException("");
				mc.OutputType = null;
				mc.OutputAttr = null;
				mc.OutputCode = null;
				mc.OutputText = null;

				fic.RestoreText( mc );
				return;
			}
			else if( itemname.Equals("Output") )
			{
				// Only a minimum count is required here, as in undo, because an entry saved with a
				// comment also carries the two comment fields.
				if (args.Count < this.REMOVEOUTPUTCOUNT)
					throw new UndoRedoException("");
				// Removes the canvas, shifts connection and field numbering for the removed field,
				// decrements the counter, and repaints the whole application.
				FrameIconComponent fic = MainApp.stringToFrameIconComponent((string)args[0]);
				int outputField = Convert.ToInt32( (string)args[1] );
				MyCanvas cv = fic.getCanvasFromPartNum( outputField );
				if (cv == null)
					throw new UndoRedoException("cannot restore Frame. Missing output information");

				fic.outputEvents.Remove( cv );
				fic.Controls.Remove( cv );
				fic.updateConnectionsOutputRemoved( outputField );
				fic.updateOutputFieldsRemoved( outputField );
				fic.decOutputCounter();
				fic.CallCalculateBoxSizeAndRedrawActions();
				MainApp.Invalidate(true);
				return;
			}
			else if( itemname.Equals("Connection") )
			{
				if (args.Count != this.REMOVECONNECTIONCOUNT)
					throw new UndoRedoException("");
				// Deletes the first connection that matches both end IDs and the StartArea; if
				// none matches, it throws.
				foreach( Connection con in MainApp.theConnections )
				{
					String l = con.sourceComponent.nativeID;
					String r = con.destComponent.nativeID;
					String u = con.StartArea.ToString();
					if( l.Equals( (string)args[0] ) && 
						r.Equals( (string)args[1] ) &&
						u.Equals( (string)args[2] ) )
					{
						MainApp.theConnections.Remove( con );
						MainApp.updateAllCanvasConnectionFlags();
						return;
					}
				}
				throw new UndoRedoException("");
			}
			else if( itemname.Equals("Comment") )
			{
				// Clears both comment fields on the numbered output canvas, throwing when the
				// frame or canvas cannot be found.
				if (args.Count != this.REMOVECOMMENTCOUNT)
					throw new UndoRedoException("");
				FrameIconComponent fic = MainApp.stringToFrameIconComponent((string)args[0]);
				if (fic == null)
					throw new UndoRedoException("");
				int field = int.Parse( (String)args[1] );
				MyCanvas mc = fic.getCanvasFromPartNum( field );
				if (mc == null)
					throw new UndoRedoException("");
				mc.Comment = null;
				mc.CommentOutputText = null;
				mc.Invalidate();
			}
		}

		#region updating member variables
		/// <summary>
		/// Sets MainApp's UndoItems and RedoItems flags from the list counts and builds each
		/// tooltip from the description on top of each list.
		/// </summary>
		private void updateButtons()
		{
			if (this.canUndo())
			{
				this.MainApp.UndoItems = true;
				// A stored description of "\"Add Frame\"" has its quotes removed, is passed
				// through resTranslate again, and is re-wrapped as undoToolText plus the quoted
				// text.
				MainApp.setUndoTooltip( Params.resTranslate("undoToolText") + " \"" + Params.resTranslate( this.getNextUndoDescription().Replace("\"","") ) + "\"" );
			}
			else
			{
				MainApp.UndoItems = false;
				MainApp.setUndoTooltip("");
			}
			if (this.canRedo())
			{
				MainApp.RedoItems = true;
				MainApp.setRedoTooltip( Params.resTranslate("redoToolText") + " \"" + Params.resTranslate(this.getNextRedoDescription().Replace("\"","")) + "\"" );
			}
			else
			{
				MainApp.RedoItems = false;
				MainApp.setRedoTooltip("");
			}
		}
		#endregion

		#region private member variables
		private ResourceManager myResManager;
		private ScenEdit MainApp;
		/// <summary>
		/// Holds the last item moved by undo or redo, so that undo's failure log can name its
		/// description.
		/// </summary>
		private UndoItem pendingDebugItem;
		/// <summary>
		/// The end of each list is its top; undo and redo move items between those ends.
		/// </summary>
		private ArrayList undoList,redoList; // list of objects inserted.
		/// <summary>
		/// isDoingComposite is true between startComposite and either finishComposite or
		/// resetComposite.
		/// </summary>
		private bool isDoingComposite, enabled;
		/// <summary>
		/// These counts give the number of tokens after the verb and kind for each record shape;
		/// AddedFrame, for example, stores name, x and y, matching ADDFRAMECOUNT = 3.
		/// </summary>
		private int ADDACTIONCOUNT = 6;
		private int ADDFRAMECOUNT = 3;
		private int ADDCOMMENTCOUNT = 4;
		private int ADDCONNECTIONCOUNT = 4;
		private int ADDEVENTCOUNT = 6;
		private int ADDOUTPUTCOUNT = 2;
		private int CHANGEACTIONCOUNT = 8;
		private int CHANGEEVENTCOUNT = 10;
		private int CHANGECOMMENTCOUNT = 6;
		private int CHANGEFRAMELOCATIONCOUNT = 3;
		private int REMOVEACTIONCOUNT = 6;
		private int REMOVEEVENTCOUNT = 6;
		private int REMOVECONNECTIONCOUNT = 4;
		private int REMOVEFRAMECOUNT = 5;
		private int REMOVEOUTPUTCOUNT = 2;
		private int REMOVECOMMENTCOUNT = 4;
		/// <summary>
		/// The cap that doCommon, undo and redo apply by dropping the oldest entry; the
		/// two-argument constructor replaces it.
		/// </summary>
		private int capacity = 50;
		/// <summary>
		/// The pending removal item that the addXToComposite methods fill; finishComposite pushes
		/// it and resetComposite replaces it.
		/// </summary>
		private UndoItem Composite = new UndoItem( "Remove\nComposite\n" , "\"" + Params.resTranslate("Remove Selection") + "\"" );
		#endregion private member variables
	}
}
