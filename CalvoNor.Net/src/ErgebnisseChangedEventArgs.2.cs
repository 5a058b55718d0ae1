/*
 * Event data that carries one Fall instance, fixed at construction.
 */
using System;
namespace CalvoNor.Net {
	internal class ErgebnisseChangedEventArgs : EventArgs {
		public Fall Fall {
			get;
			private set;
		}
		public ErgebnisseChangedEventArgs(Fall fall) {
			this.Fall = fall;
		}
	}
}
