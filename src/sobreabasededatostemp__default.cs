/*
 * Declares a data store helper that takes its behavior from DataStoreHelperBase and implements
 * IDataStoreHelper; being partial, it may have further members declared elsewhere.
 */
using GeneXus.Utils;
using GeneXus.Reorg;
using GeneXus.Resources;
using GeneXus.Configuration;
using GeneXus.Data;
using GeneXus.Data.ADO;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Mail;
using GeneXus.Procedure;
using GeneXus.XML;
using GeneXus.Search;
using GeneXus.Storage;
using GeneXus.Programs;
namespace GeneXus.Programs
{
	public partial class sobreabasededatostemp__default : GeneXus.Data.NTier.DataStoreHelperBase, IDataStoreHelper
	{
		/// <summary>
		/// Sets no state of its own, so construction relies only on the parameterless base class
		/// constructor, which runs implicitly first.
		/// </summary>
		public sobreabasededatostemp__default() {}
	}
}
