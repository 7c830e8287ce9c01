// Stand-in for the GeneXus runtime's GeneXus.Procedure: the base class of every procedure.
// Not the real runtime.
using GeneXus.Application;
using GeneXus.Utils;
namespace GeneXus.Procedure
{
	public abstract class GXProcedure
	{
		protected IGxContext context;
		protected bool IsMain;

		/// <summary>
		/// The messages belong to the context, so a caller that hands in its own context reads them.
		/// </summary>
		protected msglist GX_msglist => context.GX_msglist;

		/// <summary>
		/// Ends the procedure's run. Every caller returns right after cleanup, so there is nothing
		/// left to stop, and the process goes on.
		/// </summary>
		protected void exitApplication( )
		{
		}

		public abstract void initialize( );
	}
}
