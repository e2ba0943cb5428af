/*
 * Bundles an element listener and an arbitrary sender into one object, so the pair can travel as a
 * single object argument, and both are exposed as public mutable fields.
 */
namespace Miratia.WISCE.Core {using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Miratia.WISCE.Common.ICore;
using global::Licensing;


	[LicenseProvider(typeof(ComponentLicenseProvider))]
	public class PostNotificationContents {
		public IElementListener elementListener;
		public object           sender;

		/// <summary>
		/// Both values are stored exactly as given, with no null check, so either field may be
		/// null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] public PostNotificationContents(IElementListener postElementListener, object postSender) {
			this.elementListener = postElementListener;
			this.sender          = postSender;
		}

		/// <summary>
		/// This uses the same hash-and-license guard, run once before the type is first used.
		/// </summary>
		static PostNotificationContents(){
			IntegrityGuard.Initialize();
			if (IntegrityGuard.ComputeHash(Convert.ToBase64String(typeof(PostNotificationContents).Assembly.GetName().GetPublicKeyToken()), "rB5") != "qyC7j4Gi4bO/3DbgpMsJNE16L5OeyiZKYWlEE+6cK80="){while(true){IntegrityGuard.Halt();}}
			LicenseManager.Validate(typeof(PostNotificationContents));
		}
	}
}
