/*
 * Keeps a list of sepiButton wrappers and a serializable ButtonState object in step. Every Add or
 * successful Delete rebuilds the button array, copies each wrapper's xButton into that object and
 * raises SendEvent, and Xml serializes the object.
 */
using System.Collections.Generic;
using SepiButtonState = JaldeMex.Gardera.ZallanexPrivateInterface.ButtonState.ButtonState;

namespace JaldeMex.Gardera.ZallanexInterfaceHelper {
	internal class sepiButtonState : sepiProperty {

		private sepiButton[] sepiButtonArray;
		private SepiButtonState xButtonState;

		public sepiButtonState() : base("ButtonState") {
			xButtonState =
				new SepiButtonState();
		}
		public override string Xml() {
			return Xml(xButtonState);
		}
		public void Add(sepiButton button) {
			List<sepiButton> li;
			if(sepiButtonArray == null) {
				li = new List<sepiButton>();
			}
			else {
				li = new List<sepiButton>(sepiButtonArray);
			}

			// Duplicates are not checked, so one button can appear twice.
			li.Add(button);
			ListToArray(li);
			button.LinkParent(this);

			SendEvent();
		}

		public bool Delete(sepiButton button) {
			bool Ret = false;
			if(sepiButtonArray != null) {
				List<sepiButton> li = new List<sepiButton>(sepiButtonArray);
				// Removes only the first occurrence. When nothing matches, the array is not
				// rebuilt and no event is raised.
				Ret = li.Remove(button);
				if(Ret) {
					ListToArray(li);
					SendEvent();
				}
			}

			return Ret;
		}
		private void ListToArray(List<sepiButton> list) {
			sepiButtonArray = list.ToArray();
			Gardera.ZallanexPrivateInterface.ButtonState.Button[] xButtonArray = new Gardera.ZallanexPrivateInterface.ButtonState.Button[sepiButtonArray.Length];
			for(int I = 0;I < sepiButtonArray.Length;I++) {
				xButtonArray[I] = sepiButtonArray[I].xButton;
			}
			xButtonState.Button = xButtonArray;
		}
        public List<sepiButton> GetSepiButtons()
        {
            // Returns a copy, so changing it leaves the stored buttons untouched.
            return sepiButtonArray == null ? new List<sepiButton>() : new List<sepiButton>(sepiButtonArray);
        }

	}
}
