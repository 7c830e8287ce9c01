/*
 * Checks a document number of 5 to 8 characters whose last digit must equal a weighted check digit
 * computed from the digits before it. execute and executeUdp run the check on the current instance
 * and return AV17Resultado, while executeSubmit queues it on a fresh instance in the thread pool.
 * executePrivate first filters by length and value, then calls S1151 to reject any character other
 * than a digit or a space. It then pads the number to eight digits, computes the check digit and
 * finally requires the value to be non-zero and below 90000000. Each path through executePrivate
 * ends in cleanup.
 */
using System;
using System.Xml.Serialization;
using System.Threading;
using System.Web;
using GeneXus.Http;
using GeneXus.Http.Client;
using GeneXus.Procedure;
using GeneXus.XML;
using GeneXus.Encryption;
using GeneXus.Http.Server;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.WebControls;
using GeneXus.Application;
using GeneXus.Utils;
using GeneXus.Resources;
namespace GeneXus.Programs {
/// <summary>
/// efacreceverificardigverci
/// </summary>
public class efacreceverificardigverci : GXProcedure
{
   /// <summary>
   /// Standalone use: builds its own context and loads the data stores, and IsMain true makes
   /// cleanup close the connections.
   /// </summary>
   public efacreceverificardigverci( )
   {
      context = new GxContext( );
      DataStoreUtil.LoadDataStores( context);
      IsMain = true;
      context.SetDefaultTheme("Classic");
   }

   /// <summary>
   /// Runs inside a caller's context; IsMain false keeps cleanup from closing the caller's
   /// connections.
   /// </summary>
   public efacreceverificardigverci( IGxContext context )
   {
      this.context = context;
      IsMain = false;
   }

   public void release( )
   {
   }

   /// <summary>
   /// The result is preset to false, so any rejected number comes back as false.
   /// </summary>
   public void execute( string aP0_DocNro ,
                        out bool aP1_Resultado )
   {
      this.AV10DocNro = aP0_DocNro;
      this.AV17Resultado = false ;
      initialize();
      executePrivate();
      aP1_Resultado=this.AV17Resultado;
   }

   /// <summary>
   /// Same run as execute, but the result is the return value instead of an out parameter.
   /// </summary>
   public bool executeUdp( string aP0_DocNro )
   {
      this.AV10DocNro = aP0_DocNro;
      this.AV17Resultado = false ;
      initialize();
      executePrivate();
      return AV17Resultado ;
   }

   /// <summary>
   /// The check runs on a separate instance that gets a submit copy of this context and is queued
   /// to the thread pool. This method does not wait for it, and aP1_Resultado is read from this
   /// instance.
   /// </summary>
   public void executeSubmit( string aP0_DocNro ,
                              out bool aP1_Resultado )
   {
      efacreceverificardigverci objefacreceverificardigverci;
      objefacreceverificardigverci = new efacreceverificardigverci();
      objefacreceverificardigverci.AV10DocNro = aP0_DocNro;
      objefacreceverificardigverci.AV17Resultado = false ;
      objefacreceverificardigverci.context.SetSubmitInitialConfig(context);
      objefacreceverificardigverci.initialize();
      ThreadPool.QueueUserWorkItem( new WaitCallback( executePrivateCatch ),objefacreceverificardigverci);
      aP1_Resultado=this.AV17Resultado;
   }

   /// <summary>
   /// Thread-pool entry point: logs any exception to the event log under "Design", then rethrows
   /// it.
   /// </summary>
   void executePrivateCatch( object stateInfo )
   {
      try
      {
         ((efacreceverificardigverci)stateInfo).executePrivate();
      }
      catch ( Exception e )
      {
         GXUtil.SaveToEventLog("Design", e);
         throw;
      }
   }

   void executePrivate( )
   {
      AV17Resultado = false;
      // Rejects a value above 99999999 or equal to zero and a string shorter than 5 or longer than
      // 8 characters, leaving the result false. For example, "1234" fails on length and "00000000"
      // fails on value.
      if ( ( NumberUtil.Val( AV10DocNro, ".") > 99999999) || ( NumberUtil.Val( AV10DocNro, ".") == 0) || ( StringUtil.Len( AV10DocNro) > 8 ) || ( StringUtil.Len( AV10DocNro) < 5 ) )
      {
         cleanup();
         /* 
          Error Saliendo de la rutina
         */
      }
      else
      {
         // StringUtil.Substring is 1-based here, as the later reads of positions 1 to 8 show, and
         // takes at most the first 8 characters.
         AV14StrDocNro = StringUtil.Substring( AV10DocNro, 1, 8);
         /* Execute user subroutine: S1151 */
         S1151 ();
         // S1151 sets returnInSub on the first character that is neither a digit nor a space,
         // ending the run with the result false.
         if (returnInSub) { cleanup(); return; }
         if ( AV17Resultado )
         {
            // The number is written again from its value, then left-padded to 8 digits, with the
            // last digit as the check digit. For example, "12345" and "012345" have a value of at
            // most 99999 and become "00012345".
            AV12Nro = (int)(NumberUtil.Val( AV14StrDocNro, "."));
            AV14StrDocNro = AV12Nro.ToString();
            if ( AV12Nro <= 99999 )
            {
               AV14StrDocNro = StringUtil.Concat( "000", AV14StrDocNro, "");
               /* 
                Agregando 3 cero
               */
            }
            else
            {
               if ( AV12Nro <= 999999 )
               {
                  AV14StrDocNro = StringUtil.Concat( "00", AV14StrDocNro, "");
                  /* 
                   Agregando 2 cero
                  */
               }
               else
               {
                  if ( AV12Nro <= 9999999 )
                  {
                     AV14StrDocNro = StringUtil.Concat( "0", AV14StrDocNro, "");
                     /* 
                      Agregando 1 cero
                     */
                  }
               }
            }
            // Digits 1 to 7 get weights 2, 9, 8, 7, 6, 3 and 4. The largest possible sum is 9 × 39
            // = 351, which fits in a short.
            AV15Suma = (short)(NumberUtil.Val( StringUtil.Substring( AV14StrDocNro, 1, 1), ".")*2);
            AV15Suma = (short)(AV15Suma+NumberUtil.Val( StringUtil.Substring( AV14StrDocNro, 2, 1), ".")*9);
            AV15Suma = (short)(AV15Suma+NumberUtil.Val( StringUtil.Substring( AV14StrDocNro, 3, 1), ".")*8);
            AV15Suma = (short)(AV15Suma+NumberUtil.Val( StringUtil.Substring( AV14StrDocNro, 4, 1), ".")*7);
            AV15Suma = (short)(AV15Suma+NumberUtil.Val( StringUtil.Substring( AV14StrDocNro, 5, 1), ".")*6);
            AV15Suma = (short)(AV15Suma+NumberUtil.Val( StringUtil.Substring( AV14StrDocNro, 6, 1), ".")*3);
            AV15Suma = (short)(AV15Suma+NumberUtil.Val( StringUtil.Substring( AV14StrDocNro, 7, 1), ".")*4);
            /* 
             Numero de Verificación
            */
            AV9cociente = (short)(NumberUtil.Int( AV15Suma/ 10m));
            // The remainder is the sum modulo 10. For 1234567 the sum is 2+18+24+28+30+18+28 =
            // 148, the quotient is 14 and the remainder is 8.
            AV13Resto = (short)(AV15Suma-AV9cociente*10);
            /* 
             Resto
            */
            if ( AV13Resto != 0 )
            {
               // The check digit is 10 minus the remainder, so 148 gives 2 and "12345672" matches.
               // A remainder of 0 gives 0, not 10.
               AV16Xdig = (short)(10-AV13Resto);
               /* 
                Verificador
               */
            }
            else
            {
               AV16Xdig = AV13Resto;
            }
            // Cleared because S1151 leaves it true after passing every character; only the two
            // checks below set it true again.
            AV17Resultado = false;
            if ( ( AV16Xdig == NumberUtil.Val( StringUtil.Substring( AV14StrDocNro, 8, 1), ".") ) )
            {
               // The first 8 characters of the original input must also be non-zero and below
               // 90000000. So "92345676" fails even though its check digit 6 is correct (sum 164,
               // remainder 4).
               if ( ( NumberUtil.Val( StringUtil.Substring( AV10DocNro, 1, 8), ".") < 90000000) && ( NumberUtil.Val( StringUtil.Substring( AV10DocNro, 1, 8), ".") != 0) )
               {
                  AV17Resultado = true;
               }
            }
         }
         cleanup();
      }
   }

   protected void S1151( )
   {
      /* 
       Primero comprueba que sean números los 8 dígitos del documento
      */
      AV11indice = 1;
      // Checks positions 1 to 8. A space counts as a valid character, and positions beyond a
      // shorter string return an empty substring, which StrCmp takes as equal to a space, so it
      // passes: executePrivate then pads a 5- to 7-digit number to 8 digits.
      while ( AV11indice < 9 )
      {
         AV8Caracter = StringUtil.Substring( AV14StrDocNro, AV11indice, 1);
         if ( ( StringUtil.StrCmp(AV8Caracter, "0") != 0 ) && ( StringUtil.StrCmp(AV8Caracter, "1") != 0 ) && ( StringUtil.StrCmp(AV8Caracter, "2") != 0 ) && ( StringUtil.StrCmp(AV8Caracter, "3") != 0 ) && ( StringUtil.StrCmp(AV8Caracter, "4") != 0 ) && ( StringUtil.StrCmp(AV8Caracter, "5") != 0 ) && ( StringUtil.StrCmp(AV8Caracter, "6") != 0 ) && ( StringUtil.StrCmp(AV8Caracter, "7") != 0 ) && ( StringUtil.StrCmp(AV8Caracter, "8") != 0 ) && ( StringUtil.StrCmp(AV8Caracter, "9") != 0 ) && ( StringUtil.StrCmp(AV8Caracter, " ") != 0 ) )
         {
            AV17Resultado = false;
            returnInSub = true;
            /* 
             Error
            */
            return;
         }
         else
         {
            // Set true for each accepted character, so after a full pass of 8 positions it is true
            // and executePrivate goes on to the checksum.
            AV17Resultado = true;
            /* 
             OK
            */
         }
         AV11indice = (short)(AV11indice+1);
      }
   }

   /// <summary>
   /// Connections are closed only for a standalone instance, where IsMain is true.
   /// </summary>
   public void cleanup( )
   {
      CloseOpenCursors();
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
   /// Called before each run to clear the working strings and the context error code.
   /// </summary>
   public override void initialize( )
   {
      AV14StrDocNro = "";
      AV8Caracter = "";
      context.Gx_err = 0;
   }

   protected short AV15Suma ;
   protected short AV9cociente ;
   protected short AV13Resto ;
   protected short AV16Xdig ;
   protected short AV11indice ;
   protected int AV12Nro ;
   protected string AV10DocNro ;
   protected string AV14StrDocNro ;
   protected string AV8Caracter ;
   protected bool AV17Resultado ;
   protected bool returnInSub ;
}

}
