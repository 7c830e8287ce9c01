/*
 * Returns the IvaTasaBasica from the IVA row with the latest IvaFecha on or before a given date,
 * or 0 when no row qualifies. execute, executeUdp and executeSubmit copy the date in and call
 * initialize, which builds a provider over one select cursor. executePrivate then reads at most
 * one row. The helper class binds the date and copies the two result columns into the arrays
 * registered in initialize.
 */
using System;
using System.Data;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Programs
{
	public class prcgetivatasabasica : GXProcedure
	{
		public prcgetivatasabasica( )
		{
			context = new GxContext( );
			DataStoreUtil.LoadDataStores( context);
			dsDefault = context.GetDataStore("Default");
			IsMain = true;
			context.SetDefaultTheme("Classic");
		}

		public prcgetivatasabasica( IGxContext context )
		{
			this.context = context;
			IsMain = false;
			dsDefault = context.GetDataStore("Default");
		}

		public void release( )
		{
		}

		/// <summary>
		/// Example: with IVA rows dated the 10th and the 20th of a month, a date of the 15th yields
		/// the rate stored on the 10th. A date earlier than every row yields 0.
		/// </summary>
		public void execute( DateTime aP0_IVAFecha ,
							 out decimal aP1_IvaTasaBasica )
		{
			this.AV8IVAFecha = aP0_IVAFecha;
			this.AV9IvaTasaBasica = 0 ;
			initialize();
			executePrivate();
			aP1_IvaTasaBasica=this.AV9IvaTasaBasica;
		}

		public decimal executeUdp( DateTime aP0_IVAFecha )
		{
			this.AV8IVAFecha = aP0_IVAFecha;
			this.AV9IvaTasaBasica = 0 ;
			initialize();
			executePrivate();
			return AV9IvaTasaBasica ;
		}

		/// <summary>
		/// Returns before the queued lookup runs, so the out argument receives this instance's
		/// field rather than the queued result.
		/// </summary>
		public void executeSubmit( DateTime aP0_IVAFecha ,
								   out decimal aP1_IvaTasaBasica )
		{
			prcgetivatasabasica objprcgetivatasabasica;
			objprcgetivatasabasica = new prcgetivatasabasica();
			objprcgetivatasabasica.AV8IVAFecha = aP0_IVAFecha;
			objprcgetivatasabasica.AV9IvaTasaBasica = 0 ;
			objprcgetivatasabasica.context.SetSubmitInitialConfig(context);
			objprcgetivatasabasica.initialize();
			System.Threading.ThreadPool.QueueUserWorkItem( new System.Threading.WaitCallback(executePrivateCatch),objprcgetivatasabasica);
			aP1_IvaTasaBasica=this.AV9IvaTasaBasica;
		}

		private void executePrivateCatch( object stateInfo )
		{
			try
			{
				((prcgetivatasabasica)stateInfo).executePrivate();
			}catch ( Exception e )
			{
				GXUtil.SaveToEventLog("Design", e);
				throw e;
			}
		}

		/// <summary>
		/// AV12GXLvl1 records whether a row was read.
		/// </summary>
		void executePrivate( )
		{
			AV12GXLvl1 = 0 ;
			/* Using cursor P001F2 */
			pr_default.execute(0, new Object[] {AV8IVAFecha});
			// The loop takes only the first row and then breaks. A status of 101 ends it before
			// any row is read, leaving the flag at 0.
			while ( (pr_default.getStatus(0) != 101) )
			{
				A226IvaFecha = P001F2_A226IvaFecha[0];
				A227IvaTasaBasica = P001F2_A227IvaTasaBasica[0];
				AV12GXLvl1 = 1 ;
				AV9IvaTasaBasica = A227IvaTasaBasica ;
				/* Exiting from a For First loop. */
				break;
			}
			pr_default.close(0);
			// When no row exists on or before the date, the result is set to 0.
			if ( AV12GXLvl1 == 0 )
			{
				AV9IvaTasaBasica = 0 ;
			}
			cleanup();
		}

		public void cleanup( )
		{
			this.CloseOpenCursors();
			if ( IsMain )
			{
				context.CloseConnections();
			}
			exitApplication();
		}

		protected void CloseOpenCursors( )
		{
		}

		public override void initialize( )
		{
			// One-element buffers that getResults fills for each fetched row.
			P001F2_A226IvaFecha = new DateTime[] {DateTime.MinValue} ;
			P001F2_A227IvaTasaBasica = new decimal[1] ;
			A226IvaFecha = DateTime.MinValue;
			pr_default = new DataStoreProvider(context, new prcgetivatasabasica__default(),
				new Object[][] {
					new Object[] {
					P001F2_A226IvaFecha, P001F2_A227IvaTasaBasica
					}
				}
			);
			context.Gx_err = 0;
		}

		private short AV12GXLvl1 ;
		private DateTime AV8IVAFecha ;
		private decimal AV9IvaTasaBasica ;
		private decimal A227IvaTasaBasica ;
		private DateTime A226IvaFecha ;
		private IGxDataStore dsDefault ;
		private IDataStoreProvider pr_default ;
		private DateTime[] P001F2_A226IvaFecha ;
		private decimal[] P001F2_A227IvaTasaBasica ;
	}

	public class prcgetivatasabasica__default : DataStoreHelperBase, IDataStoreHelper
	{
		public ICursor[] getCursors( )
		{
			cursorDefinitions();
			return new Cursor[] {
					 new ForEachCursor(def[0])
			};
		}

		private static CursorDef[] def;
		private void cursorDefinitions( )
		{
			if ( def == null )
			{
				 Object[] prmP001F2;
				 prmP001F2 = new Object[] {
				 new Object[] {"@AV8IVAFecha",SqlDbType.DateTime,8,0}
				 };
				 // NOLOCK reads without taking shared locks. TOP 1 with ORDER BY IvaFecha DESC
				 // picks the latest row at or before the date.
				 def= new CursorDef[] {
					new CursorDef("P001F2", "SELECT TOP 1 [IvaFecha], [IvaTasaBasica] FROM [IVA] WITH (NOLOCK) WHERE [IvaFecha] <= @AV8IVAFecha ORDER BY [IvaFecha] DESC ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP001F2,1,0,false,true )
				};
			}
		}

		/// <summary>
		/// Fills the buffers registered in initialize: column 1 goes to the date array and column 2
		/// to the rate array.
		/// </summary>
		public void getResults( int cursor ,
								IFieldGetter rslt ,
								Object[] buf )
		{
			switch ( cursor )
			{
				case 0 :
					((DateTime[]) buf[0])[0] = rslt.getGXDate(1);
					((decimal[]) buf[1])[0] = rslt.getDecimal(2);
					return;
			}
		}

		public void setParameters( int cursor ,
								   IFieldSetter stmt ,
								   Object[] parms )
		{
			switch ( cursor )
			{
				case 0 :
					stmt.SetParameter(1, (DateTime)parms[0]);
					return;
			}
		}

	}

}
