/*
 * One part of a partial class built on the library's data store helper base.
 */
using GeneXus.Data;

namespace GeneXus.Programs {
	public partial class facturaelectronica_bc__default : GeneXus.Data.NTier.DataStoreHelperBase, GeneXus.Data.NTier.IDataStoreHelper
	{
		/// <summary>
		/// Empty body, so only the implicit base constructor runs.
		/// </summary>
		public facturaelectronica_bc__default()
		{
		}
	}
}
