/*
 * Turns a text date into a DateTime by reading fixed 1-based character positions: 1 to 4 as year,
 * 6 to 7 as month and 9 to 10 as day. A yyyy-MM-dd prefix therefore works, and anything after
 * position 10 is ignored. Each piece goes through NumberUtil.Val and is truncated to int before
 * YMDToD builds the date.
 */
using System;
using System.Threading;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Programs
{
	public class prcstringdgiafechav2 : GXProcedure
	{
		private DateTime AV9FechaHora ;
		private string AV8fechaHoraString ;
		public prcstringdgiafechav2( )
		{
			context = new GxContext( );
			DataStoreUtil.LoadDataStores( context);
			IsMain = true;
			context.SetDefaultTheme("Classic");
		}

		public prcstringdgiafechav2( IGxContext context )
		{
			this.context = context;
			IsMain = false;
		}

		public void release( )
		{
		}

		public void execute( string aP0_fechaHoraString ,
							 out DateTime aP1_FechaHora )
		{
			this.AV8fechaHoraString = aP0_fechaHoraString;
			// Output starts at DateTime.MinValue until executePrivate assigns it.
			this.AV9FechaHora = DateTime.MinValue ;
			initialize();
			executePrivate();
			aP1_FechaHora=this.AV9FechaHora;
		}

		public DateTime executeUdp( string aP0_fechaHoraString )
		{
			this.AV8fechaHoraString = aP0_fechaHoraString;
			this.AV9FechaHora = DateTime.MinValue ;
			initialize();
			executePrivate();
			return AV9FechaHora ;
		}

		public void executeSubmit( string aP0_fechaHoraString ,
								   out DateTime aP1_FechaHora )
		{
			prcstringdgiafechav2 objprcstringdgiafechav2;
			objprcstringdgiafechav2 = new prcstringdgiafechav2();
			objprcstringdgiafechav2.AV8fechaHoraString = aP0_fechaHoraString;
			objprcstringdgiafechav2.AV9FechaHora = DateTime.MinValue ;
			objprcstringdgiafechav2.context.SetSubmitInitialConfig(context);
			objprcstringdgiafechav2.initialize();
			ThreadPool.QueueUserWorkItem( new WaitCallback(executePrivateCatch),objprcstringdgiafechav2);
			aP1_FechaHora=this.AV9FechaHora;
		}

		private void executePrivateCatch( object stateInfo )
		{
			try
			{
				((prcstringdgiafechav2)stateInfo).executePrivate();
			}catch ( Exception e )
			{
				GXUtil.SaveToEventLog("Design", e);
				throw e;
			}
		}

		void executePrivate( )
		{
			// Adds the raw string and each of the three extracted pieces to GX_msglist.
			GX_msglist.addItem(AV8fechaHoraString);
			GX_msglist.addItem(StringUtil.Substring( AV8fechaHoraString, 1, 4));
			GX_msglist.addItem(StringUtil.Substring( AV8fechaHoraString, 6, 2));
			GX_msglist.addItem(StringUtil.Substring( AV8fechaHoraString, 9, 2));
			// Positions 5 and 8 are skipped as separators. The result is built from year, month
			// and day only, so any time text in the input does not reach it.
			AV9FechaHora = context.localUtil.YMDToD( (int)(NumberUtil.Val( StringUtil.Substring( AV8fechaHoraString, 1, 4), ".")), (int)(NumberUtil.Val( StringUtil.Substring( AV8fechaHoraString, 6, 2), ".")), (int)(NumberUtil.Val( StringUtil.Substring( AV8fechaHoraString, 9, 2), ".")));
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

		/// <summary>
		/// This procedure uses no data store, so initialize only resets Gx_err.
		/// </summary>
		public override void initialize( )
		{
			context.Gx_err = 0;
		}

	}

}
