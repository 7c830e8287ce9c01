/*
 * Defines the six SQL statements of a procedure that works on pending rows of ResumenPendiente. It
 * reads those rows, reads FEFactura rows for a company and date, updates a pending row and inserts
 * a row into ResumenPendienteHistorico. A cursor number from 0 to 5 is the same position in def,
 * in getCursors and in the switches of getResults and setParameters. Cursors 1 and 2 have optional
 * filters. getDynamicStatement builds their SQL at run time together with skip flags, which
 * setParameters reads back so it binds only the placeholders that the SQL actually contains. The
 * definitions are built once into a static array that all instances share.
 */
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using System;
using System.Web;
using System.Data;
using GeneXus.Data;
using GeneXus.Utils;
using GeneXus.Procedure;
using GeneXus.XML;
using GeneXus.WebControls;
using GeneXus.Application;
using GeneXus.Resources;
using GeneXus.Http;
using GeneXus.Http.Server;
using GeneXus.Http.Client;
namespace GeneXus.Programs {
public class generarresumenesdiariosxml__default : DataStoreHelperBase, IDataStoreHelper
{
   /// <summary>
   /// Filled lazily by cursorDefinitions; each index equals the cursor number used by every other
   /// method here.
   /// </summary>
   private static CursorDef[] def;
   /// <summary>
   /// Query for cursor 1: rows with ResumenPendienteGenerar = 1, filtered by date only when a date
   /// is given. A DateTime.MinValue date leaves the filter out and sets skipFlags[0] to 1, so
   /// setParameters binds nothing.
   /// </summary>
   protected Object[] conditional_P004V3(IGxContext context, DateTime AV19parmResumenPendienteFecha
                                        , DateTime A212ResumenPendienteFecha, short A213ResumenPendienteGenerar
                                        )
   {
      String sWhereString = "";
      String scmdbuf;
      short[] skipFlags = new short[1] ;
      Object[] dynamicStatement = new Object[2] ;
      // WITH (NOLOCK) reads without taking shared locks, so rows still being changed by other
      // transactions can be returned.
      scmdbuf = "SELECT [ResumenPendienteGenerar], [ResumenPendienteFecha], [EmpresaId] FROM [ResumenPendiente] WITH (NOLOCK)";
      scmdbuf = scmdbuf + " WHERE ([ResumenPendienteGenerar] = 1)";
      if ( ! (DateTime.MinValue==AV19parmResumenPendienteFecha) )
      {
         sWhereString = sWhereString + " and ([ResumenPendienteFecha] = @AV19parmResumenPendienteFecha)";
      }
      else
      {
         skipFlags[0] = 1;
      }
      scmdbuf = scmdbuf + sWhereString;
      scmdbuf = scmdbuf + " ORDER BY [ResumenPendienteGenerar], [ResumenPendienteFecha], [EmpresaId]";
      dynamicStatement[0] = scmdbuf;
      dynamicStatement[1] = skipFlags;
      return dynamicStatement ;
   }

   /// <summary>
   /// Query for cursor 2 with two optional filters: a MinValue date sets skipFlags[0] and a company
   /// id of 0 sets skipFlags[1]. For example, no date and company 5 give SQL with only the
   /// EmpresaId condition and flags {1, 0}.
   /// </summary>
   protected Object[] conditional_P004V4(IGxContext context, DateTime AV19parmResumenPendienteFecha
                                        , long AV18parmEmpresaId ,
                                        DateTime A212ResumenPendienteFecha ,
                                        long A1EmpresaId ,
                                        short A213ResumenPendienteGenerar )
   {
      String sWhereString = "";
      String scmdbuf;
      short[] skipFlags = new short[2] ;
      Object[] dynamicStatement = new Object[2] ;
      scmdbuf = "SELECT [EmpresaId], [ResumenPendienteFecha], [ResumenPendienteGenerar], [ResumenPendienteSecuencia], [ResumenPendienteErrorAlGenerar] FROM [ResumenPendiente] WITH (NOLOCK)";
      scmdbuf = scmdbuf + " WHERE ([ResumenPendienteGenerar] = 1)";
      if ( ! (DateTime.MinValue==AV19parmResumenPendienteFecha) )
      {
         sWhereString = sWhereString + " and ([ResumenPendienteFecha] = @AV19parmResumenPendienteFecha)";
      }
      else
      {
         skipFlags[0] = 1;
      }
      if ( ! (0==AV18parmEmpresaId) )
      {
         sWhereString = sWhereString + " and ([EmpresaId] = @AV18parmEmpresaId)";
      }
      else
      {
         skipFlags[1] = 1;
      }
      // sWhereString starts with " and", so it extends the fixed WHERE clause, and the ORDER BY is
      // added after it.
      scmdbuf = scmdbuf + sWhereString;
      scmdbuf = scmdbuf + " ORDER BY [ResumenPendienteGenerar], [ResumenPendienteFecha], [EmpresaId]";
      dynamicStatement[0] = scmdbuf;
      dynamicStatement[1] = skipFlags;
      return dynamicStatement ;
   }

   /// <summary>
   /// dynConstraints must hold the filter values and then the row values, in the exact order and
   /// boxed types cast here. A boxed value of another type, such as an int where a long is
   /// expected, throws InvalidCastException on unboxing.
   /// </summary>
   public override Object [] getDynamicStatement( int cursor ,
                                                  IGxContext context ,
                                                  Object [] dynConstraints )
   {
       switch ( cursor )
       {
             case 1 :
                   return conditional_P004V3(context, (DateTime)dynConstraints[0] , (DateTime)dynConstraints[1] , (short)dynConstraints[2] );
             case 2 :
                   return conditional_P004V4(context, (DateTime)dynConstraints[0] , (long)dynConstraints[1] , (DateTime)dynConstraints[2] , (long)dynConstraints[3] , (short)dynConstraints[4] );
       }
       return base.getDynamicStatement(cursor, context, dynConstraints);
   }

   /// <summary>
   /// Array position is the cursor number. Positions 0 to 2 and 5 read rows; positions 3 and 4 run
   /// the UPDATE and the INSERT.
   /// </summary>
   public ICursor[] getCursors( )
   {
      cursorDefinitions();
      return new Cursor[] {
       new ForEachCursor(def[0])
      ,new ForEachCursor(def[1])
      ,new ForEachCursor(def[2])
      ,new UpdateCursor(def[3])
      ,new UpdateCursor(def[4])
      ,new ForEachCursor(def[5])
    };
 }

   private void cursorDefinitions( )
   {
      // def is static, so this block runs once and all later calls reuse the same definitions.
      if ( def == null )
      {
        Object[] prmP004V2;
        // Each entry gives a parameter name, its SqlDbType and its size, in the order of the
        // placeholders in the SQL. EmpresaId is declared Decimal 18 but bound from a long in
        // setParameters.
        prmP004V2 = new Object[] {
        new Object[] {"@AV18parmEmpresaId",SqlDbType.Decimal,18,0} ,
        new Object[] {"@AV19parmResumenPendienteFecha",SqlDbType.DateTime,8,0}
        };
        Object[] prmP004V3;
        prmP004V3 = new Object[] {
        new Object[] {"@AV19parmResumenPendienteFecha",SqlDbType.DateTime,8,0}
        };
        Object[] prmP004V4;
        prmP004V4 = new Object[] {
        new Object[] {"@AV19parmResumenPendienteFecha",SqlDbType.DateTime,8,0} ,
        new Object[] {"@AV18parmEmpresaId",SqlDbType.Decimal,18,0}
        };
        Object[] prmP004V5;
        prmP004V5 = new Object[] {
        new Object[] {"@ResumenPendienteGenerar",SqlDbType.SmallInt,4,0} ,
        new Object[] {"@ResumenPendienteSecuencia",SqlDbType.SmallInt,4,0} ,
        new Object[] {"@ResumenPendienteErrorAlGenerar",SqlDbType.VarChar,2000,0} ,
        new Object[] {"@EmpresaId",SqlDbType.Decimal,18,0} ,
        new Object[] {"@ResumenPendienteFecha",SqlDbType.DateTime,8,0}
        };
        Object[] prmP004V6;
        prmP004V6 = new Object[] {
        new Object[] {"@EmpresaId",SqlDbType.Decimal,18,0} ,
        new Object[] {"@ResumenPendienteFecha",SqlDbType.DateTime,8,0} ,
        new Object[] {"@ResumenHisoricoSecuencia",SqlDbType.SmallInt,4,0} ,
        new Object[] {"@ResumenHistoricoXML",SqlDbType.Text,2097152,0} ,
        new Object[] {"@ResumenHistoricoEstado",SqlDbType.Char,2,0} ,
        new Object[] {"@ResumenHistoricoEnviadoDgi",SqlDbType.SmallInt,4,0}
        };
        Object[] prmP004V7;
        prmP004V7 = new Object[] {
        new Object[] {"@AV13empresaID",SqlDbType.Decimal,18,0} ,
        new Object[] {"@AV10ResumenPendienteFecha",SqlDbType.DateTime,8,0}
        };
        // P004V3 and P004V4 carry the string "scmdbuf" instead of SQL; the queries for cursors 1
        // and 2 come from getDynamicStatement. The history INSERT writes empty strings into its
        // three WS columns. P004V7 uses TOP 1 to fetch at most one non-external invoice in any of
        // the listed states, including a NULL or empty state.
        def= new CursorDef[] {
            new CursorDef("P004V2", "SELECT [FECabEstadoFactura], [FECabFechaResumen], [EmpresaId], [FECabId], [FEFechaAlta] FROM [FEFactura] WITH (NOLOCK) WHERE ([EmpresaId] = @AV18parmEmpresaId and [FECabFechaResumen] = @AV19parmResumenPendienteFecha) AND ([FECabEstadoFactura] = 'CT' or [FECabEstadoFactura] = 'PS') ORDER BY [EmpresaId], [FECabFechaResumen] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP004V2,100,0,true,false )
           ,new CursorDef("P004V3", "scmdbuf",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP004V3,100,0,true,false )
           ,new CursorDef("P004V4", "scmdbuf",true, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP004V4,1,0,true,false )
           ,new CursorDef("P004V5", "UPDATE [ResumenPendiente] SET [ResumenPendienteGenerar]=@ResumenPendienteGenerar, [ResumenPendienteSecuencia]=@ResumenPendienteSecuencia, [ResumenPendienteErrorAlGenerar]=@ResumenPendienteErrorAlGenerar  WHERE [EmpresaId] = @EmpresaId AND [ResumenPendienteFecha] = @ResumenPendienteFecha", GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK,prmP004V5)
           ,new CursorDef("P004V6", "INSERT INTO [ResumenPendienteHistorico] ([EmpresaId], [ResumenPendienteFecha], [ResumenHisoricoSecuencia], [ResumenHistoricoXML], [ResumenHistoricoEstado], [ResumenHistoricoEnviadoDgi], [ResumenHistoricoWSError], [ResumenHistoricoWSRespuesta], [ResumenHistoricoWSRespuestaCon]) VALUES (@EmpresaId, @ResumenPendienteFecha, @ResumenHisoricoSecuencia, @ResumenHistoricoXML, @ResumenHistoricoEstado, @ResumenHistoricoEnviadoDgi, '', '', '')", GxErrorMask.GX_NOMASK,prmP004V6)
           ,new CursorDef("P004V7", "SELECT TOP 1 [FEFacturaEsExterna], [FECabEstadoFactura], [FECabFechaResumen], [EmpresaId], [FECabId], [FEFechaAlta] FROM [FEFactura] WITH (NOLOCK) WHERE ([EmpresaId] = @AV13empresaID and [FECabFechaResumen] = @AV10ResumenPendienteFecha) AND ([FECabEstadoFactura] = 'CT' or [FECabEstadoFactura] = 'PS' or [FECabEstadoFactura] = 'PF' or [FECabEstadoFactura] = 'FS' or [FECabEstadoFactura] = 'BS' or [FECabEstadoFactura] IS NULL or ([FECabEstadoFactura] = '')) AND ([FEFacturaEsExterna] = 0) ORDER BY [EmpresaId], [FECabFechaResumen], [FECabEstadoFactura] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP004V7,1,0,false,true )
        };
     }
  }

  /// <summary>
  /// Copies the current row into single-element arrays inside buf, in column order. A wasNull flag
  /// follows each nullable column, so buf positions run ahead of column numbers. Cursors 3 and 4
  /// return no rows and have no case.
  /// </summary>
  public void getResults( int cursor ,
                          IFieldGetter rslt ,
                          Object[] buf )
  {
     switch ( cursor )
     {
           // getString(1, 2) reads the two-character invoice state, which is followed by its null
           // flag. buf[6] receives FEFechaAlta from column 5.
           case 0 :
                ((string[]) buf[0])[0] = rslt.getString(1, 2);
                ((bool[]) buf[1])[0] = rslt.wasNull(1);
                ((DateTime[]) buf[2])[0] = rslt.getGXDate(2);
                ((bool[]) buf[3])[0] = rslt.wasNull(2);
                ((long[]) buf[4])[0] = rslt.getLong(3);
                ((long[]) buf[5])[0] = rslt.getLong(4);
                ((DateTime[]) buf[6])[0] = rslt.getGXDate(5);
                return;
           case 1 :
                ((short[]) buf[0])[0] = rslt.getShort(1);
                ((DateTime[]) buf[1])[0] = rslt.getGXDate(2);
                ((long[]) buf[2])[0] = rslt.getLong(3);
                return;
           case 2 :
                ((long[]) buf[0])[0] = rslt.getLong(1);
                ((DateTime[]) buf[1])[0] = rslt.getGXDate(2);
                ((short[]) buf[2])[0] = rslt.getShort(3);
                ((short[]) buf[3])[0] = rslt.getShort(4);
                ((string[]) buf[4])[0] = rslt.getVarchar(5);
                ((bool[]) buf[5])[0] = rslt.wasNull(5);
                return;
           case 5 :
                ((short[]) buf[0])[0] = rslt.getShort(1);
                ((bool[]) buf[1])[0] = rslt.wasNull(1);
                ((string[]) buf[2])[0] = rslt.getString(2, 2);
                ((bool[]) buf[3])[0] = rslt.wasNull(2);
                ((DateTime[]) buf[4])[0] = rslt.getGXDate(3);
                ((bool[]) buf[5])[0] = rslt.wasNull(3);
                ((long[]) buf[6])[0] = rslt.getLong(4);
                ((long[]) buf[7])[0] = rslt.getLong(5);
                ((DateTime[]) buf[8])[0] = rslt.getGXDate(6);
                return;
     }
  }

  /// <summary>
  /// For each cursor, parms holds the values in placeholder order. For cursors 1 and 2 it starts
  /// with short flags, which match the skipFlags built by getDynamicStatement, and the values
  /// follow them.
  /// </summary>
  public void setParameters( int cursor ,
                             IFieldSetter stmt ,
                             Object[] parms )
  {
     short sIdx;
     switch ( cursor )
     {
           case 0 :
                stmt.SetParameter(1, (long)parms[0]);
                stmt.SetParameter(2, (DateTime)parms[1]);
                return;
           case 1 :
                // sIdx counts only the parameters actually bound, so placeholder positions stay
                // contiguous when a filter is skipped.
                sIdx = 0;
                if ( (short)parms[0] == 0 )
                {
                   sIdx = (short)(sIdx+1);
                   stmt.SetParameter(sIdx, (DateTime)parms[1]);
                }
                return;
           case 2 :
                sIdx = 0;
                // Flags are parms[0] and parms[1]; the values are parms[2] (date) and parms[3]
                // (company). With flags {1, 0} the company is bound as parameter 1.
                if ( (short)parms[0] == 0 )
                {
                   sIdx = (short)(sIdx+1);
                   stmt.SetParameter(sIdx, (DateTime)parms[2]);
                }
                if ( (short)parms[1] == 0 )
                {
                   sIdx = (short)(sIdx+1);
                   stmt.SetParameter(sIdx, (long)parms[3]);
                }
                return;
           case 3 :
                stmt.SetParameter(1, (short)parms[0]);
                stmt.SetParameter(2, (short)parms[1]);
                // parms[2] is the null flag for the error text: true writes SQL NULL, otherwise
                // parms[3] is bound. Because the flag takes a slot, the key values sit in parms[4]
                // and parms[5].
                if ( (bool)parms[2] )
                {
                   stmt.setNull( 3 , SqlDbType.VarChar );
                }
                else
                {
                   stmt.SetParameter(3, (string)parms[3]);
                }
                stmt.SetParameter(4, (long)parms[4]);
                stmt.SetParameter(5, (DateTime)parms[5]);
                return;
           case 4 :
                stmt.SetParameter(1, (long)parms[0]);
                stmt.SetParameter(2, (DateTime)parms[1]);
                stmt.SetParameter(3, (short)parms[2]);
                stmt.SetParameter(4, (string)parms[3]);
                // parms[4] is the null flag for ResumenHistoricoEstado. The flag shifts the rest,
                // so parms[5] holds the state and parms[6] the ResumenHistoricoEnviadoDgi value.
                if ( (bool)parms[4] )
                {
                   stmt.setNull( 5 , SqlDbType.Char );
                }
                else
                {
                   stmt.SetParameter(5, (string)parms[5]);
                }
                stmt.SetParameter(6, (short)parms[6]);
                return;
           // Binds the company id and date for the TOP 1 invoice lookup of P004V7.
           case 5 :
                stmt.SetParameter(1, (long)parms[0]);
                stmt.SetParameter(2, (DateTime)parms[1]);
                return;
     }
  }

}

}
