/*
 * Deletes, for one company and summary date, every report row whose send sequence is above a given
 * sequence, then resets the pending summary record to that sequence and sets its generate flag to
 * 1. A caller passes company id, date and sequence through execute, executeUdp or executeSubmit.
 * initialize builds a provider over the eight statements defined in the helper class.
 * executePrivate runs those statements in index order 0 to 7, closing each one and marking its
 * table updated in the smart cache, then commits. The helper binds each statement's three values
 * in the order its SQL uses them.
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
	public class borrareporteaultimasecuencia : GXProcedure
	{
		/// <summary>
		/// Standalone entry. It creates its own context, loads the data stores and sets IsMain, so
		/// cleanup closes the connections when the run ends.
		/// </summary>
		public borrareporteaultimasecuencia( )
		{
			context = new GxContext( );
			DataStoreUtil.LoadDataStores( context);
			dsDefault = context.GetDataStore("Default");
			IsMain = true;
			context.SetDefaultTheme("Classic");
		}

		/// <summary>
		/// Nested entry. It reuses the caller's context and its Default store, and IsMain stays
		/// false, so cleanup leaves the caller's connections open.
		/// </summary>
		public borrareporteaultimasecuencia( IGxContext context )
		{
			this.context = context;
			IsMain = false;
			dsDefault = context.GetDataStore("Default");
		}

		public void release( )
		{
		}

		/// <summary>
		/// Synchronous run. Rows go only when company and date match exactly and the send sequence
		/// is strictly above the third argument. With sequence 3, rows at 4 and 5 are deleted and
		/// rows at 3 or below stay. Nothing here changes the three ref values, so they come back as
		/// they went in.
		/// </summary>
		public void execute( ref long aP0_EmpresaID ,
							 ref DateTime aP1_RepFechaResumen ,
							 ref short aP2_ResumenHisoricoSecuencia )
		{
			this.AV10EmpresaID = aP0_EmpresaID;
			this.AV14RepFechaResumen = aP1_RepFechaResumen;
			this.AV21ResumenHisoricoSecuencia = aP2_ResumenHisoricoSecuencia;
			initialize();
			executePrivate();
			aP0_EmpresaID=this.AV10EmpresaID;
			aP1_RepFechaResumen=this.AV14RepFechaResumen;
			aP2_ResumenHisoricoSecuencia=this.AV21ResumenHisoricoSecuencia;
		}

		/// <summary>
		/// Same run as execute, except the sequence is passed by value and handed back as the
		/// return value.
		/// </summary>
		public short executeUdp( ref long aP0_EmpresaID ,
								 ref DateTime aP1_RepFechaResumen ,
								 short aP2_ResumenHisoricoSecuencia )
		{
			this.AV10EmpresaID = aP0_EmpresaID;
			this.AV14RepFechaResumen = aP1_RepFechaResumen;
			this.AV21ResumenHisoricoSecuencia = aP2_ResumenHisoricoSecuencia;
			initialize();
			executePrivate();
			aP0_EmpresaID=this.AV10EmpresaID;
			aP1_RepFechaResumen=this.AV14RepFechaResumen;
			return AV21ResumenHisoricoSecuencia ;
		}

		/// <summary>
		/// Queues the work on the thread pool against a fresh instance. That instance copies the
		/// arguments and takes the submit configuration from this context. The call returns before
		/// the queued deletes run, and the ref arguments receive this instance's fields.
		/// </summary>
		public void executeSubmit( ref long aP0_EmpresaID ,
								   ref DateTime aP1_RepFechaResumen ,
								   ref short aP2_ResumenHisoricoSecuencia )
		{
			borrareporteaultimasecuencia objborrareporteaultimasecuencia;
			objborrareporteaultimasecuencia = new borrareporteaultimasecuencia();
			objborrareporteaultimasecuencia.AV10EmpresaID = aP0_EmpresaID;
			objborrareporteaultimasecuencia.AV14RepFechaResumen = aP1_RepFechaResumen;
			objborrareporteaultimasecuencia.AV21ResumenHisoricoSecuencia = aP2_ResumenHisoricoSecuencia;
			objborrareporteaultimasecuencia.context.SetSubmitInitialConfig(context);
			objborrareporteaultimasecuencia.initialize();
			System.Threading.ThreadPool.QueueUserWorkItem( new System.Threading.WaitCallback(executePrivateCatch),objborrareporteaultimasecuencia);
			aP0_EmpresaID=this.AV10EmpresaID;
			aP1_RepFechaResumen=this.AV14RepFechaResumen;
			aP2_ResumenHisoricoSecuencia=this.AV21ResumenHisoricoSecuencia;
		}

		/// <summary>
		/// Thread-pool callback. It writes any failure to the event log under Design and rethrows
		/// it on the worker thread.
		/// </summary>
		private void executePrivateCatch( object stateInfo )
		{
			try
			{
				((borrareporteaultimasecuencia)stateInfo).executePrivate();
			}catch ( Exception e )
			{
				GXUtil.SaveToEventLog("Design", e);
				throw e;
			}
		}

		/// <summary>
		/// Runs the statements by index in the order the helper defines them. Each cursor is closed
		/// right after it executes. The table it touched is then marked updated in the data store's
		/// smart cache.
		/// </summary>
		void executePrivate( )
		{
			/* Using cursor P005X2 */
			pr_default.execute(0, new Object[] {AV10EmpresaID, AV21ResumenHisoricoSecuencia, AV14RepFechaResumen});
			// Cursors 0 to 4 filter on RepSecEnvio and receive company, sequence, date, matching
			// cases 0 to 4 in setParameters. ResumenTipoCompRangoAnul, ResumenTipoCompRangoUtil
			// and ResumenTipoCompMontos are cleared before ResumenTipoComp and Resumen.
			pr_default.close(0);
			dsDefault.SmartCacheProvider.SetUpdated("ResumenTipoCompRangoAnul") ;
			/* Using cursor P005X3 */
			pr_default.execute(1, new Object[] {AV10EmpresaID, AV21ResumenHisoricoSecuencia, AV14RepFechaResumen});
			pr_default.close(1);
			dsDefault.SmartCacheProvider.SetUpdated("ResumenTipoCompRangoUtil") ;
			/* Using cursor P005X4 */
			pr_default.execute(2, new Object[] {AV10EmpresaID, AV21ResumenHisoricoSecuencia, AV14RepFechaResumen});
			pr_default.close(2);
			dsDefault.SmartCacheProvider.SetUpdated("ResumenTipoCompMontos") ;
			/* Using cursor P005X5 */
			pr_default.execute(3, new Object[] {AV10EmpresaID, AV21ResumenHisoricoSecuencia, AV14RepFechaResumen});
			pr_default.close(3);
			dsDefault.SmartCacheProvider.SetUpdated("ResumenTipoComp") ;
			/* Using cursor P005X6 */
			pr_default.execute(4, new Object[] {AV10EmpresaID, AV21ResumenHisoricoSecuencia, AV14RepFechaResumen});
			pr_default.close(4);
			dsDefault.SmartCacheProvider.SetUpdated("Resumen") ;
			/* Using cursor P005X7 */
			pr_default.execute(5, new Object[] {AV10EmpresaID, AV14RepFechaResumen, AV21ResumenHisoricoSecuencia});
			// Cursors 5 and 6 filter the pending-history tables on ResumenHisoricoSecuencia. They
			// pass the date before the sequence, matching the placeholder order in their SQL and
			// cases 5 and 6 in setParameters.
			pr_default.close(5);
			dsDefault.SmartCacheProvider.SetUpdated("ResumenPendienteHistoricoMotiv") ;
			/* Using cursor P005X8 */
			pr_default.execute(6, new Object[] {AV10EmpresaID, AV14RepFechaResumen, AV21ResumenHisoricoSecuencia});
			pr_default.close(6);
			dsDefault.SmartCacheProvider.SetUpdated("ResumenPendienteHistorico") ;
			/* Using cursor P005X9 */
			pr_default.execute(7, new Object[] {AV21ResumenHisoricoSecuencia, AV10EmpresaID, AV14RepFechaResumen});
			// Cursor 7 sends the sequence first because it is the SET value. Every
			// ResumenPendiente row for the company and date gets its sequence set to the given
			// value and ResumenPendienteGenerar set to 1.
			pr_default.close(7);
			dsDefault.SmartCacheProvider.SetUpdated("ResumenPendiente") ;
			// The seven deletes and the update are committed together here, and cleanup commits
			// again before closing.
			context.CommitDataStores( "BorraReporteAUltimaSecuencia");
			cleanup();
		}

		/// <summary>
		/// Commits, closes cursors and closes connections only for a standalone run, then calls
		/// exitApplication.
		/// </summary>
		public void cleanup( )
		{
			context.CommitDataStores( "BorraReporteAUltimaSecuencia");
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

		/// <summary>
		/// Builds the provider over the helper's eight cursors. Each inner array is empty because
		/// none of the statements returns rows into buffers. Gx_err is reset to 0 before the run.
		/// </summary>
		public override void initialize( )
		{
			pr_default = new DataStoreProvider(context, new borrareporteaultimasecuencia__default(),
				new Object[][] {
					new Object[] {
					}
					, new Object[] {
					}
					, new Object[] {
					}
					, new Object[] {
					}
					, new Object[] {
					}
					, new Object[] {
					}
					, new Object[] {
					}
					, new Object[] {
					}
				}
			);
			context.Gx_err = 0;
		}

		private IGxDataStore dsDefault ;
		private long AV10EmpresaID ;
		private DateTime AV14RepFechaResumen ;
		private short AV21ResumenHisoricoSecuencia ;
		private IDataStoreProvider pr_default ;
	}

	/// <summary>
	/// Holds the SQL text and the parameter binding for the eight statements. A statement's
	/// position in def is the cursor number passed to pr_default.execute.
	/// </summary>
	public class borrareporteaultimasecuencia__default : DataStoreHelperBase, IDataStoreHelper
	{
		public ICursor[] getCursors( )
		{
			cursorDefinitions();
			return new Cursor[] {
					 new UpdateCursor(def[0])
					,new UpdateCursor(def[1])
					,new UpdateCursor(def[2])
					,new UpdateCursor(def[3])
					,new UpdateCursor(def[4])
					,new UpdateCursor(def[5])
					,new UpdateCursor(def[6])
					,new UpdateCursor(def[7])
			};
		}

		/// <summary>
		/// Static, built once on the first getCursors call and then shared by every instance.
		/// </summary>
		private static CursorDef[] def;
		private void cursorDefinitions( )
		{
			if ( def == null )
			{
				 // Each parameter entry gives name, SqlDbType, size and scale. EmpresaID is
				 // declared as an 18-digit decimal although the procedure holds it as a long.
				 Object[] prmP005X2 ;
				 prmP005X2 = new Object[] {
				 new Object[] {"@AV10EmpresaID",SqlDbType.Decimal,18,0} ,
				 new Object[] {"@AV21ResumenHisoricoSecuencia",SqlDbType.SmallInt,4,0} ,
				 new Object[] {"@AV14RepFechaResumen",SqlDbType.DateTime,8,0}
				 } ;
				 Object[] prmP005X3 ;
				 prmP005X3 = new Object[] {
				 new Object[] {"@AV10EmpresaID",SqlDbType.Decimal,18,0} ,
				 new Object[] {"@AV21ResumenHisoricoSecuencia",SqlDbType.SmallInt,4,0} ,
				 new Object[] {"@AV14RepFechaResumen",SqlDbType.DateTime,8,0}
				 } ;
				 Object[] prmP005X4 ;
				 prmP005X4 = new Object[] {
				 new Object[] {"@AV10EmpresaID",SqlDbType.Decimal,18,0} ,
				 new Object[] {"@AV21ResumenHisoricoSecuencia",SqlDbType.SmallInt,4,0} ,
				 new Object[] {"@AV14RepFechaResumen",SqlDbType.DateTime,8,0}
				 } ;
				 Object[] prmP005X5 ;
				 prmP005X5 = new Object[] {
				 new Object[] {"@AV10EmpresaID",SqlDbType.Decimal,18,0} ,
				 new Object[] {"@AV21ResumenHisoricoSecuencia",SqlDbType.SmallInt,4,0} ,
				 new Object[] {"@AV14RepFechaResumen",SqlDbType.DateTime,8,0}
				 } ;
				 Object[] prmP005X6 ;
				 prmP005X6 = new Object[] {
				 new Object[] {"@AV10EmpresaID",SqlDbType.Decimal,18,0} ,
				 new Object[] {"@AV21ResumenHisoricoSecuencia",SqlDbType.SmallInt,4,0} ,
				 new Object[] {"@AV14RepFechaResumen",SqlDbType.DateTime,8,0}
				 } ;
				 Object[] prmP005X7 ;
				 prmP005X7 = new Object[] {
				 new Object[] {"@AV10EmpresaID",SqlDbType.Decimal,18,0} ,
				 new Object[] {"@AV14RepFechaResumen",SqlDbType.DateTime,8,0} ,
				 new Object[] {"@AV21ResumenHisoricoSecuencia",SqlDbType.SmallInt,4,0}
				 } ;
				 Object[] prmP005X8 ;
				 prmP005X8 = new Object[] {
				 new Object[] {"@AV10EmpresaID",SqlDbType.Decimal,18,0} ,
				 new Object[] {"@AV14RepFechaResumen",SqlDbType.DateTime,8,0} ,
				 new Object[] {"@AV21ResumenHisoricoSecuencia",SqlDbType.SmallInt,4,0}
				 } ;
				 Object[] prmP005X9 ;
				 prmP005X9 = new Object[] {
				 new Object[] {"@ResumenPendienteSecuencia",SqlDbType.SmallInt,4,0} ,
				 new Object[] {"@AV10EmpresaID",SqlDbType.Decimal,18,0} ,
				 new Object[] {"@AV14RepFechaResumen",SqlDbType.DateTime,8,0}
				 } ;
				 def = new CursorDef[] {
					  new CursorDef("P005X2", "DELETE FROM [ResumenTipoCompRangoAnul]  WHERE ([EmpresaId] = @AV10EmpresaID) AND ([RepSecEnvio] > @AV21ResumenHisoricoSecuencia) AND ([RepFechaResumen] = @AV14RepFechaResumen)", GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK,prmP005X2)
					 ,new CursorDef("P005X3", "DELETE FROM [ResumenTipoCompRangoUtil]  WHERE ([EmpresaId] = @AV10EmpresaID) AND ([RepSecEnvio] > @AV21ResumenHisoricoSecuencia) AND ([RepFechaResumen] = @AV14RepFechaResumen)", GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK,prmP005X3)
					 ,new CursorDef("P005X4", "DELETE FROM [ResumenTipoCompMontos]  WHERE ([EmpresaId] = @AV10EmpresaID) AND ([RepSecEnvio] > @AV21ResumenHisoricoSecuencia) AND ([RepFechaResumen] = @AV14RepFechaResumen)", GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK,prmP005X4)
					 ,new CursorDef("P005X5", "DELETE FROM [ResumenTipoComp]  WHERE ([EmpresaId] = @AV10EmpresaID) AND ([RepSecEnvio] > @AV21ResumenHisoricoSecuencia) AND ([RepFechaResumen] = @AV14RepFechaResumen)", GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK,prmP005X5)
					 ,new CursorDef("P005X6", "DELETE FROM [Resumen]  WHERE ([EmpresaId] = @AV10EmpresaID) AND ([RepSecEnvio] > @AV21ResumenHisoricoSecuencia) AND ([RepFechaResumen] = @AV14RepFechaResumen)", GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK,prmP005X6)
					 ,new CursorDef("P005X7", "DELETE FROM [ResumenPendienteHistoricoMotiv]  WHERE [EmpresaId] = @AV10EmpresaID and [ResumenPendienteFecha] = @AV14RepFechaResumen and [ResumenHisoricoSecuencia] > @AV21ResumenHisoricoSecuencia", GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK,prmP005X7)
					 ,new CursorDef("P005X8", "DELETE FROM [ResumenPendienteHistorico]  WHERE [EmpresaId] = @AV10EmpresaID and [ResumenPendienteFecha] = @AV14RepFechaResumen and [ResumenHisoricoSecuencia] > @AV21ResumenHisoricoSecuencia", GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK,prmP005X8)
					 ,new CursorDef("P005X9", "UPDATE [ResumenPendiente] SET [ResumenPendienteSecuencia]=@ResumenPendienteSecuencia, [ResumenPendienteGenerar]=1  WHERE [EmpresaId] = @AV10EmpresaID and [ResumenPendienteFecha] = @AV14RepFechaResumen", GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK,prmP005X9)
				 };
			}
		}

		/// <summary>
		/// Empty because every cursor is an UpdateCursor that yields no rows.
		/// </summary>
		public void getResults( int cursor ,
								IFieldGetter rslt ,
								Object[] buf )
		{
		}

		/// <summary>
		/// Binds positions 1 to 3 by casting the boxed values. The casts must follow the array
		/// order used in executePrivate, since unboxing a long as a short, or a short as a
		/// DateTime, throws InvalidCastException.
		/// </summary>
		public void setParameters( int cursor ,
								   IFieldSetter stmt ,
								   Object[] parms )
		{
			switch ( cursor )
			{
				case 0 :
					stmt.SetParameter(1, (long)parms[0]);
					stmt.SetParameter(2, (short)parms[1]);
					stmt.SetParameter(3, (DateTime)parms[2]);
					return;
				case 1 :
					stmt.SetParameter(1, (long)parms[0]);
					stmt.SetParameter(2, (short)parms[1]);
					stmt.SetParameter(3, (DateTime)parms[2]);
					return;
				case 2 :
					stmt.SetParameter(1, (long)parms[0]);
					stmt.SetParameter(2, (short)parms[1]);
					stmt.SetParameter(3, (DateTime)parms[2]);
					return;
				case 3 :
					stmt.SetParameter(1, (long)parms[0]);
					stmt.SetParameter(2, (short)parms[1]);
					stmt.SetParameter(3, (DateTime)parms[2]);
					return;
				case 4 :
					stmt.SetParameter(1, (long)parms[0]);
					stmt.SetParameter(2, (short)parms[1]);
					stmt.SetParameter(3, (DateTime)parms[2]);
					return;
				case 5 :
					stmt.SetParameter(1, (long)parms[0]);
					stmt.SetParameter(2, (DateTime)parms[1]);
					stmt.SetParameter(3, (short)parms[2]);
					return;
				case 6 :
					stmt.SetParameter(1, (long)parms[0]);
					stmt.SetParameter(2, (DateTime)parms[1]);
					stmt.SetParameter(3, (short)parms[2]);
					return;
				case 7 :
					// Cursor 7 binds the sequence first as the SET value, then company and date
					// for the WHERE clause.
					stmt.SetParameter(1, (short)parms[0]);
					stmt.SetParameter(2, (long)parms[1]);
					stmt.SetParameter(3, (DateTime)parms[2]);
					return;
			}
		}

	}

}
