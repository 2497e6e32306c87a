/*
 * Manages the single-value response list inside a ResponsesType for one platform and manikin, with
 * each entry found by its AllResponsesEnum id. The list container is created on first need by
 * CreateResponse or CopyFrom. It is set back to null when the last entry is removed or when
 * CopyFrom receives a source without a list, so readers treat null as empty. OnResponsesChanged is
 * raised after a successful create, a removal, or a copy from a source that has a list.
 */
using System;
using System.Linq;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using static Zalrevel.ScenarioFileLib.Enumerations;
using Zalrevel.ScenarioFileLib;

namespace SimDesigner.DataModels
{
	public class SingleValueResponses
	{
		/// <summary>
		/// Never null after construction, because a null argument is replaced by an empty
		/// ResponsesType.
		/// </summary>
		private ResponsesType responses;
		private PlatformNameEnum platform;
		private ManikinNameEnum manikinName;

		public PlatformNameEnum Platform
		{ get { return platform; } }

		public ManikinNameEnum ManikinName
		{ get { return manikinName; } }

		public SingleValueResponses(PlatformNameEnum platform, ManikinNameEnum manikinName, ResponsesType responses)
		{
			this.platform = platform;
			this.manikinName = manikinName;
			if (responses == null)
			{
				// create empty responses 
				this.responses = new ResponsesType();
			}
			else
			{
				this.responses = responses;
			}
		}

		/// <summary>
		/// The copy carries only the single-value part. Nothing else inside responses is copied,
		/// and the new instance starts with no OnResponsesChanged handlers.
		/// </summary>
		public SingleValueResponses Clone()
		{
			// Do a custom clone instead of (ResponsesType)responses.Clone(), as clone clones events that we don't want. slow.
			ResponsesType newResponses = new ResponsesType();
			if (responses.SingleValueResponses != null)
			{
				newResponses.SingleValueResponses = (SingleValueResponsesType)responses.SingleValueResponses.Clone();
			}
			return new SingleValueResponses(platform, manikinName, newResponses);
		}

		public event EventHandler OnResponsesChanged;
		/// <summary>
		/// The response objects are added by reference, so afterwards this instance and src share
		/// the same entries. When src has no list, the method returns early and raises no event.
		/// </summary>
		public void CopyFrom(SingleValueResponses src)
		{
			if (src.responses.SingleValueResponses == null)
			{
				responses.SingleValueResponses = null;
				return;
			}

			if (responses.SingleValueResponses == null)
			{
				responses.SingleValueResponses = new SingleValueResponsesType();
			}
			// The list is cleared and refilled, which keeps the existing collection instance
			// instead of replacing it.
			responses.SingleValueResponses.SingleValueResponseCol.Clear();
			foreach (SingleValueResponseType resp in src.responses.SingleValueResponses.SingleValueResponseCol)
			{
				responses.SingleValueResponses.SingleValueResponseCol.Add(resp);
			}
            if (OnResponsesChanged != null)
            {
                OnResponsesChanged(this, new EventArgs());
            }
        }


		/// <summary>
		/// Throws if the id is already present. The new entry has only its Id set and is returned
		/// so the caller can fill in its value.
		/// </summary>
		public SingleValueResponseType CreateResponse(AllResponsesEnum id)
		{

			if (responses.SingleValueResponses == null)
			{
				responses.SingleValueResponses = new SingleValueResponsesType();
			}

			foreach (SingleValueResponseType r in responses.SingleValueResponses.SingleValueResponseCol)
			{
				if (r.IdEnum() == id)
				{
					throw new Exception("Response is already in list");
				}
			}
			SingleValueResponseType simDesignerResponses = new SingleValueResponseType();
			simDesignerResponses.Id = id.AllResponsesEnumToString();
			responses.SingleValueResponses.SingleValueResponseCol.Add(simDesignerResponses);
			if (OnResponsesChanged != null)
			{
				OnResponsesChanged(this, new EventArgs());
			}
			return simDesignerResponses;
		}

		/// <summary>
		/// Scans the list in order and returns the first entry whose id matches, or null when there
		/// is no list or no match.
		/// </summary>
		public SingleValueResponseType GetResponse(AllResponsesEnum id)
		{
			if (responses.SingleValueResponses == null)
			{
				return null;
			}

			foreach (SingleValueResponseType r in responses.SingleValueResponses.SingleValueResponseCol)
			{
				if (r.IdEnum() == id)
				{
					return r;
				}
			}
			return null;	// not found
		}

		/// <summary>
		/// Only the first entry with a matching id is removed. The index is counted during the
		/// scan, and the removal happens after the loop has ended.
		/// </summary>
		public bool RemoveResponse(AllResponsesEnum id)
		{
			if (responses.SingleValueResponses == null)
			{
				return false;
			}

			int index = -1;
			int idx = 0;

			foreach (SingleValueResponseType r in responses.SingleValueResponses.SingleValueResponseCol)
			{
				if (r.IdEnum() == id)
				{
					index = idx;
					break;
				}
				idx++;
			}
			if (index >= 0)
			{
				responses.SingleValueResponses.SingleValueResponseCol.RemoveAt(index);

				// Removing the last entry nulls the container, which returns it to the state it
				// had before any response was created.
				if (responses.SingleValueResponses.SingleValueResponseCol.Count < 1)
				{
					responses.SingleValueResponses = null;
				}
				if (OnResponsesChanged != null)
				{
					OnResponsesChanged(this, new EventArgs());
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// The index is appended to "ZalrevelResponse" to form the enum name, so "3" looks up
		/// ZalrevelResponse3. A text with no such enum member throws, but a missing list returns
		/// null before parsing.
		/// </summary>
		private SingleValueResponseType FromIndex(string index)
		{
			if (responses.SingleValueResponses == null)
			{
				return null;
			}
			AllResponsesEnum id;
			if (!Enum.TryParse<AllResponsesEnum>("ZalrevelResponse" + index, out id))
			{
				throw new ArgumentException("Wrong argument specified for SingleValueResponses[]");
			}

			foreach (SingleValueResponseType response in responses.SingleValueResponses.SingleValueResponseCol)
			{
				if (response.IdEnum() == id)
				{
					return response;
				}
			}
			return null;
		}

		/// <summary>
		/// A read-only lookup by the numeric suffix of the id, for example this["3"]. All of its
		/// behaviour is in FromIndex.
		/// </summary>
		public SingleValueResponseType this[string index]
		{ get { return FromIndex(index); } }
	}
}
