/*
 * Polls a connected device with a fixed series of GET commands on TX and turns its CRLF-terminated
 * replies arriving on RX into digital, analog and string outputs. POLLSTART schedules eleven
 * staggered query waits plus one wait that restarts the cycle while POLL is 1; it is started from
 * FunctionMain, from a SYNC press, or from TCP_STATUS changing to 2, and it does nothing unless
 * TCP_STATUS is 2. RX changes start PARSE, which takes one line per pass and calls itself until no
 * full line is left; the READY flag lets only one such chain run at a time. Shared fields link
 * replies to later presses: MV_M drives the mode outputs, NDICHNO and LISTITEMTEMP hold the
 * scanned list, and NDILINK_X picks the slot that the next LISTITEM press writes to.
 * LogosSplusInitialize must build every signal, buffer and wait delegate before FunctionMain or
 * any event handler runs.
 */
using System;
using System.Collections.Generic;
using Crestron.Logos.SplusLibrary;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;

namespace UserModule_GALDELIO
{
    /// <summary>
    /// All state lives in instance fields, so each instance of the module has its own buffers,
    /// flags and signals; the only static member is the lock object below.
    /// </summary>
    public class UserModuleClass_GALDELIO : SplusObject
    {
        /// <summary>
        /// Static, so this one lock object is shared by every instance of the module class in the
        /// program rather than created per instance.
        /// </summary>
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        /// <summary>
        /// Input signal indices, numbered separately for each signal kind. An array constant gives
        /// its first index and each later element takes the next one, so the blocks must not
        /// overlap: NDILINKFB takes digital inputs 1 to 4, so LISTITEM starts at 5 and its fifty
        /// elements run to 54.
        /// </summary>
        private const uint SYNC__DigitalInput__ = 0;
        private const uint NDILINKFB__DigitalInput__ = 1;
        private const uint LISTITEM__DigitalInput__ = 5;
        private const uint TCP_STATUS__AnalogSerialInput__ = 0;
        private const uint RX__AnalogSerialInput__ = 1;
        /// <summary>
        /// Digital output indices: the five single outputs take 0 to 4, MULTIVIEW_MODE's six
        /// elements take 5 to 10, and VIDEO_SIGNAL's eight elements take 11 to 18. Growing an array
        /// means moving every constant after it.
        /// </summary>
        private const uint MULTIVIEW_FB__DigitalOutput__ = 0;
        private const uint HDMIOUTFB__DigitalOutput__ = 1;
        private const uint USBOUTFB__DigitalOutput__ = 2;
        private const uint UART_MODE_COM__DigitalOutput__ = 3;
        private const uint HDCP_OUT__DigitalOutput__ = 4;
        private const uint MULTIVIEW_MODE__DigitalOutput__ = 5;
        private const uint VIDEO_SIGNAL__DigitalOutput__ = 11;
        /// <summary>
        /// Serial and analog outputs share one numbering: TX is 0, ITEMLISTSIZE 1, VIDOUT 2,
        /// MULTIVIEW_WINSRC 3 to 6, LISTITEM__DOLLAR__ 7 to 56 for its 50 entries, and NDI_LINK 57
        /// to 60 for its four.
        /// </summary>
        private const uint TX__AnalogSerialOutput__ = 0;
        private const uint ITEMLISTSIZE__AnalogSerialOutput__ = 1;
        private const uint VIDOUT__AnalogSerialOutput__ = 2;
        private const uint MULTIVIEW_WINSRC__AnalogSerialOutput__ = 3;
        private const uint LISTITEM__DOLLAR____AnalogSerialOutput__ = 7;
        private const uint NDI_LINK__AnalogSerialOutput__ = 57;
        /// <summary>
        /// Parameter indices. Both parameters are read as ushort values: POLL decides whether
        /// cycles repeat, and POLLINTERVAL sets the delay before the repeat check.
        /// </summary>
        private const uint POLL__Parameter__ = 10;
        private const uint POLLINTERVAL__Parameter__ = 11;
        
        Crestron.Logos.SplusObjects.DigitalInput SYNC;
        /// <summary>
        /// Four press inputs. The index of the last one pressed is stored in NDILINK_X and becomes
        /// the target slot for the next LISTITEM press.
        /// </summary>
        InOutArray<Crestron.Logos.SplusObjects.DigitalInput> NDILINKFB;
        /// <summary>
        /// Fifty press inputs, one per scanned list slot. A press sends the matching LISTITEMTEMP
        /// entry to the slot held in NDILINK_X.
        /// </summary>
        InOutArray<Crestron.Logos.SplusObjects.DigitalInput> LISTITEM;
        /// <summary>
        /// Polling only starts while this value equals 2. A change to 2 restarts the poll cycle.
        /// </summary>
        Crestron.Logos.SplusObjects.AnalogInput TCP_STATUS;
        /// <summary>
        /// Receive buffer of up to 1000 characters. PARSE removes complete CRLF-terminated lines
        /// from its front and leaves any partial line in place for a later change event.
        /// </summary>
        Crestron.Logos.SplusObjects.BufferInput RX;
        Crestron.Logos.SplusObjects.DigitalOutput MULTIVIEW_FB;
        Crestron.Logos.SplusObjects.DigitalOutput HDMIOUTFB;
        Crestron.Logos.SplusObjects.DigitalOutput USBOUTFB;
        Crestron.Logos.SplusObjects.DigitalOutput UART_MODE_COM;
        Crestron.Logos.SplusObjects.DigitalOutput HDCP_OUT;
        /// <summary>
        /// Six one-hot outputs that SYNCMV_MODE keeps in step with MV_M.
        /// </summary>
        InOutArray<Crestron.Logos.SplusObjects.DigitalOutput> MULTIVIEW_MODE;
        /// <summary>
        /// Eight outputs set from VIDIN_SIG replies. Tags IN1 to IN4 map to elements 1 to 4, and
        /// tags NDI1 to NDI4 map to elements 5 to 8.
        /// </summary>
        InOutArray<Crestron.Logos.SplusObjects.DigitalOutput> VIDEO_SIGNAL;
        Crestron.Logos.SplusObjects.StringOutput TX;
        /// <summary>
        /// Count of list entries stored by the current scan, from 0 to 50. Slots above this count
        /// may still hold text from an earlier, longer scan.
        /// </summary>
        Crestron.Logos.SplusObjects.AnalogOutput ITEMLISTSIZE;
        /// <summary>
        /// Set from SW replies and from layout replies. An IN number is used as is, an NDI number
        /// gets 4 added, NONE gives 9, and MV or any layout other than FULLSCREEN gives 10.
        /// </summary>
        Crestron.Logos.SplusObjects.AnalogOutput VIDOUT;
        /// <summary>
        /// Four window outputs that SYNCMVWINSRC sets from the WIN1 to WIN4 tags in MV_WIN_SRC
        /// replies.
        /// </summary>
        InOutArray<Crestron.Logos.SplusObjects.AnalogOutput> MULTIVIEW_WINSRC;
        InOutArray<Crestron.Logos.SplusObjects.StringOutput> LISTITEM__DOLLAR__;
        /// <summary>
        /// Four strings, one text per slot. They are filled from NDI_IN_SRC replies and, right
        /// away, from a LISTITEM press.
        /// </summary>
        InOutArray<Crestron.Logos.SplusObjects.StringOutput> NDI_LINK;
        UShortParameter POLL;
        UShortParameter POLLINTERVAL;
        /// <summary>
        /// Set to 1 when PARSE runs out of complete lines, and cleared when an RX change starts a
        /// parse. While it is 0, further RX change events are skipped and their data stays in RX
        /// for the running chain or the next change.
        /// </summary>
        ushort READY = 0;
        /// <summary>
        /// Current layout number, 1 to 6, taken from layout names in replies. It stays 0 until the
        /// first match, and with 0 SYNCMV_MODE clears all six mode outputs.
        /// </summary>
        ushort MV_M = 0;
        ushort WIN = 0;
        /// <summary>
        /// Number of scan list entries stored so far. It is reset to 0 before each list request and
        /// capped at 50 in PARSE, which keeps it a valid index into the 1-based list arrays.
        /// </summary>
        ushort NDICHNO = 0;
        /// <summary>
        /// Slot from 1 to 4, chosen by the last NDILINKFB press. It stays 0 until the first press
        /// arrives.
        /// </summary>
        ushort NDILINK_X = 0;
        /// <summary>
        /// The line currently being parsed, including its trailing CRLF, up to 500 characters. The
        /// fixed offsets used in PARSE count those two CRLF characters.
        /// </summary>
        CrestronString TEMP;
        /// <summary>
        /// Copy of the last MV_WIN_SRC reply. SYNCMVWINSRC consumes it from the front as it reads
        /// each window tag.
        /// </summary>
        CrestronString MVTEMP;
        /// <summary>
        /// Receives text removed from other buffers only so that it can be thrown away; nothing
        /// reads it back.
        /// </summary>
        CrestronString GARBAGE;
        /// <summary>
        /// Stored scan entries indexed 1 to 50, matching both NDICHNO and the LISTITEM indices.
        /// PARSE never writes element 0.
        /// </summary>
        CrestronString[] LISTITEMTEMP;
        /// <summary>
        /// Delegates for the named waits. LogosSplusInitialize binds each one to its callback
        /// method before any CreateWait can use it.
        /// </summary>
        WaitFunction __SPLS_TMPVAR__WAITLABEL_69___Callback;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_70___Callback;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_71___Callback;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_72___Callback;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_73___Callback;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_74___Callback;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_75___Callback;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_76___Callback;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_77___Callback;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_78___Callback;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_79___Callback;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_80___Callback;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_81___Callback;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_82___Callback;
        WaitFunction __SPLS_TMPVAR__WAITLABEL_83___Callback;
        SplusNVRAM _SplusNVRAM;
        /// <summary>
        /// Schedules one poll cycle, but only while TCP_STATUS is 2. Eleven queries fire 10 wait
        /// units apart, from 10 to 110, so each goes out on TX as its own write. A last wait after
        /// POLLINTERVAL units calls POLLSTART again if POLL is 1. For example, with POLLINTERVAL at
        /// 300 the next cycle starts 300 units after this call. With a value of 110 or less, the
        /// next cycle begins before this cycle's last query has fired.
        /// </summary>
        private void POLLSTART (  SplusExecutionContext __context__ ) 
            { 
            
            __context__.SourceCodeLine = 50;
            // Any other TCP_STATUS value skips the whole cycle, repeat wait included. Polling then
            // stays stopped until a SYNC press or a change of TCP_STATUS to 2 starts it again.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TCP_STATUS  .UshortValue == 2))  ) ) 
                { 
                __context__.SourceCodeLine = 52;
                CreateWait ( "__SPLS_TMPVAR__WAITLABEL_69__" , 10 , __SPLS_TMPVAR__WAITLABEL_69___Callback ) ;
                __context__.SourceCodeLine = 53;
                CreateWait ( "__SPLS_TMPVAR__WAITLABEL_70__" , 20 , __SPLS_TMPVAR__WAITLABEL_70___Callback ) ;
                __context__.SourceCodeLine = 54;
                CreateWait ( "__SPLS_TMPVAR__WAITLABEL_71__" , 30 , __SPLS_TMPVAR__WAITLABEL_71___Callback ) ;
                __context__.SourceCodeLine = 55;
                CreateWait ( "__SPLS_TMPVAR__WAITLABEL_72__" , 40 , __SPLS_TMPVAR__WAITLABEL_72___Callback ) ;
                __context__.SourceCodeLine = 56;
                CreateWait ( "__SPLS_TMPVAR__WAITLABEL_73__" , 50 , __SPLS_TMPVAR__WAITLABEL_73___Callback ) ;
                __context__.SourceCodeLine = 57;
                CreateWait ( "__SPLS_TMPVAR__WAITLABEL_74__" , 60 , __SPLS_TMPVAR__WAITLABEL_74___Callback ) ;
                __context__.SourceCodeLine = 58;
                CreateWait ( "__SPLS_TMPVAR__WAITLABEL_75__" , 70 , __SPLS_TMPVAR__WAITLABEL_75___Callback ) ;
                __context__.SourceCodeLine = 59;
                CreateWait ( "__SPLS_TMPVAR__WAITLABEL_76__" , 80 , __SPLS_TMPVAR__WAITLABEL_76___Callback ) ;
                __context__.SourceCodeLine = 60;
                CreateWait ( "__SPLS_TMPVAR__WAITLABEL_77__" , 90 , __SPLS_TMPVAR__WAITLABEL_77___Callback ) ;
                __context__.SourceCodeLine = 61;
                CreateWait ( "__SPLS_TMPVAR__WAITLABEL_78__" , 100 , __SPLS_TMPVAR__WAITLABEL_78___Callback ) ;
                __context__.SourceCodeLine = 62;
                CreateWait ( "__SPLS_TMPVAR__WAITLABEL_79__" , 110 , __SPLS_TMPVAR__WAITLABEL_79___Callback ) ;
                __context__.SourceCodeLine = 64;
                // The repeat delay is counted from this call, not from the last query, so it
                // includes the 110 units that the eleven queries take.
                CreateWait ( "__SPLS_TMPVAR__WAITLABEL_80__" , POLLINTERVAL.Value , __SPLS_TMPVAR__WAITLABEL_80___Callback ) ;
                } 
            
            }
            
        /// <summary>
        /// Runs 10 units after POLLSTART. Like every wait callback here, it first sets up the
        /// runtime context from the Wait object and removes that wait from the pending list, then
        /// does its work; any exception goes to ObjectCatchHandler. The VIDIN_SIG branch of PARSE
        /// handles the reply lines.
        /// </summary>
        public void __SPLS_TMPVAR__WAITLABEL_69___CallbackFn( object stateInfo )
        {
            
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 52;
                TX .UpdateValue ( "GET VIDIN_SIG ALL\r\n" ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Runs 20 units after POLLSTART. Reply lines that start with SW set VIDOUT through the first
    /// branch of PARSE.
    /// </summary>
    public void __SPLS_TMPVAR__WAITLABEL_70___CallbackFn( object stateInfo )
        {
            
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 53;
                TX .UpdateValue ( "GET SW ALL\r\n" ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Runs 30 units after POLLSTART. The MV_ENABLE branch of PARSE sets MULTIVIEW_FB from the
    /// reply.
    /// </summary>
    public void __SPLS_TMPVAR__WAITLABEL_71___CallbackFn( object stateInfo )
        {
            
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 54;
                TX .UpdateValue ( "GET MV_ENABLE\r\n" ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Runs 40 units after POLLSTART. The UART_MODE branch of PARSE sets UART_MODE_COM from the
    /// reply.
    /// </summary>
    public void __SPLS_TMPVAR__WAITLABEL_72___CallbackFn( object stateInfo )
        {
            
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 55;
                TX .UpdateValue ( "GET UART_MODE\r\n" ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Runs 50 units after POLLSTART, halfway through the staggered queries.
    /// </summary>
    public void __SPLS_TMPVAR__WAITLABEL_73___CallbackFn( object stateInfo )
        {
            
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 56;
                TX .UpdateValue ( "GET STANDBY\r\n" ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Runs 60 units after POLLSTART. The MV_LAYOUT branch of PARSE updates MV_M and the mode
    /// outputs, then sends its own GET MV_WIN_SRC, so the window sources are read again right after
    /// every layout reply.
    /// </summary>
    public void __SPLS_TMPVAR__WAITLABEL_74___CallbackFn( object stateInfo )
        {
            
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 57;
                TX .UpdateValue ( "GET MV_LAYOUT\r\n" ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Runs 70 units after POLLSTART. The reply is copied into MVTEMP and split into the four
    /// window outputs.
    /// </summary>
    public void __SPLS_TMPVAR__WAITLABEL_75___CallbackFn( object stateInfo )
        {
            
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 58;
                TX .UpdateValue ( "GET MV_WIN_SRC\r\n" ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Runs 80 units after POLLSTART. Reply lines for OUT1 and USB set HDMIOUTFB and USBOUTFB.
    /// </summary>
    public void __SPLS_TMPVAR__WAITLABEL_76___CallbackFn( object stateInfo )
        {
            
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 59;
                TX .UpdateValue ( "GET VIDOUT_CONNECT ALL\r\n" ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Runs 90 units after POLLSTART. A reply line holding the tag followed by a space sets
    /// HDCP_OUT.
    /// </summary>
    public void __SPLS_TMPVAR__WAITLABEL_77___CallbackFn( object stateInfo )
        {
            
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 60;
                TX .UpdateValue ( "GET HDCP OUT1\r\n" ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Runs 100 units after POLLSTART. Each reply line fills one NDI_LINK slot, chosen by the first
    /// number in that line.
    /// </summary>
    public void __SPLS_TMPVAR__WAITLABEL_78___CallbackFn( object stateInfo )
        {
            
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 61;
                TX .UpdateValue ( "GET NDI_IN_SRC ALL\r\n" ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Runs 110 units after POLLSTART and sends the last query of the cycle.
    /// </summary>
    public void __SPLS_TMPVAR__WAITLABEL_79___CallbackFn( object stateInfo )
        {
            
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 62;
                // Reset before the list request so that the reply lines refill LISTITEMTEMP and
                // LISTITEM__DOLLAR__ from slot 1, and so that ITEMLISTSIZE counts only this scan's
                // entries.
                NDICHNO = (ushort) ( 0 ) ; 
                __context__.SourceCodeLine = 62;
                TX .UpdateValue ( "GET NDI_SCAN_CHN_LIST TX\r\n" ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Fires POLLINTERVAL units after POLLSTART and keeps polling going only while POLL is 1.
    /// </summary>
    public void __SPLS_TMPVAR__WAITLABEL_80___CallbackFn( object stateInfo )
        {
            
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 64;
                // With POLL at any other value, a cycle started by SYNC or TCP_STATUS still runs
                // its eleven queries once, but nothing schedules another cycle.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (POLL.Value == 1))  ) ) 
                    { 
                    __context__.SourceCodeLine = 64;
                    POLLSTART ( __context__ ) ; 
                    } 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Reads window sources from MVTEMP for the tags WIN1 to WIN4, in that order. For each tag it
    /// discards the text up to and just past the tag, so the next search starts after it; a tag
    /// that appears before one already matched is therefore no longer found. Each match is decoded
    /// from the characters that follow and written to its MULTIVIEW_WINSRC element. Finally a wait
    /// re-runs this method 20 units later if any WIN text is left, or else clears MVTEMP.
    /// </summary>
    private void SYNCMVWINSRC (  SplusExecutionContext __context__ ) 
        { 
        
        __context__.SourceCodeLine = 71;
        // Find returns the 1-based position of the tag, or 0 when it is absent. A missing tag
        // skips this block, and that window output keeps its old value.
        if ( Functions.TestForTrue  ( ( Functions.Find( "WIN1" , MVTEMP ))  ) ) 
            { 
            __context__.SourceCodeLine = 73;
            // Remove with a count strips that many characters from the front. With WIN1 at
            // position 12, the count is 12 plus 4, so 16 characters go: everything through the tag
            // and the one character after it. MVTEMP then begins with the source token.
            GARBAGE  .UpdateValue ( Functions.Remove ( ( Functions.Find( "WIN1" , MVTEMP ) + Functions.Length( "WIN1" )) , MVTEMP )  ) ; 
            __context__.SourceCodeLine = 74;
            // Three forms of source token are told apart by byte values. Byte value 73 in the
            // first position gives the number found in the first five characters, unchanged. Byte
            // value 68 in the second position gives that number plus 4. Byte value 79 in the
            // second position gives 0. A token matching none of these leaves the output unchanged.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Byte( MVTEMP , (int)( 1 ) ) == 73))  ) ) 
                { 
                __context__.SourceCodeLine = 74;
                // Atoi takes the first run of digits inside the five-character window, so a token
                // whose digit is 3 gives 3.
                MULTIVIEW_WINSRC[ 1 ]  .Value = (ushort) ( Functions.Atoi( Functions.Mid( MVTEMP ,(int)( 1 ) ,(int)( 5 ) ) ) ) ; 
                } 
            
            else 
                {
                __context__.SourceCodeLine = 75;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Byte( MVTEMP , (int)( 2 ) ) == 68))  ) ) 
                    { 
                    __context__.SourceCodeLine = 75;
                    // A token whose digit is 2 gives 2 plus 4, which is 6. Sources of this form
                    // therefore land above those of the first form, the same offset PARSE uses for
                    // VIDOUT.
                    MULTIVIEW_WINSRC[ 1 ]  .Value = (ushort) ( (Functions.Atoi( Functions.Mid( MVTEMP ,(int)( 1 ) ,(int)( 5 ) ) ) + 4) ) ; 
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 76;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Byte( MVTEMP , (int)( 2 ) ) == 79))  ) ) 
                        { 
                        __context__.SourceCodeLine = 76;
                        MULTIVIEW_WINSRC[ 1 ]  .Value = (ushort) ( 0 ) ; 
                        } 
                    
                    }
                
                }
            
            } 
        
        __context__.SourceCodeLine = 79;
        // Same decoding for window 2. It searches what the WIN1 step left in MVTEMP, so WIN2 must
        // come after WIN1 in the reply.
        if ( Functions.TestForTrue  ( ( Functions.Find( "WIN2" , MVTEMP ))  ) ) 
            { 
            __context__.SourceCodeLine = 81;
            GARBAGE  .UpdateValue ( Functions.Remove ( ( Functions.Find( "WIN2" , MVTEMP ) + Functions.Length( "WIN2" )) , MVTEMP )  ) ; 
            __context__.SourceCodeLine = 82;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Byte( MVTEMP , (int)( 1 ) ) == 73))  ) ) 
                { 
                __context__.SourceCodeLine = 82;
                MULTIVIEW_WINSRC[ 2 ]  .Value = (ushort) ( Functions.Atoi( Functions.Mid( MVTEMP ,(int)( 1 ) ,(int)( 5 ) ) ) ) ; 
                } 
            
            else 
                {
                __context__.SourceCodeLine = 83;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Byte( MVTEMP , (int)( 2 ) ) == 68))  ) ) 
                    { 
                    __context__.SourceCodeLine = 83;
                    MULTIVIEW_WINSRC[ 2 ]  .Value = (ushort) ( (Functions.Atoi( Functions.Mid( MVTEMP ,(int)( 1 ) ,(int)( 5 ) ) ) + 4) ) ; 
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 84;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Byte( MVTEMP , (int)( 2 ) ) == 79))  ) ) 
                        { 
                        __context__.SourceCodeLine = 84;
                        MULTIVIEW_WINSRC[ 2 ]  .Value = (ushort) ( 0 ) ; 
                        } 
                    
                    }
                
                }
            
            } 
        
        __context__.SourceCodeLine = 87;
        // Same decoding for window 3, working on the text left after the WIN1 and WIN2 steps.
        if ( Functions.TestForTrue  ( ( Functions.Find( "WIN3" , MVTEMP ))  ) ) 
            { 
            __context__.SourceCodeLine = 89;
            GARBAGE  .UpdateValue ( Functions.Remove ( ( Functions.Find( "WIN3" , MVTEMP ) + Functions.Length( "WIN3" )) , MVTEMP )  ) ; 
            __context__.SourceCodeLine = 90;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Byte( MVTEMP , (int)( 1 ) ) == 73))  ) ) 
                { 
                __context__.SourceCodeLine = 90;
                MULTIVIEW_WINSRC[ 3 ]  .Value = (ushort) ( Functions.Atoi( Functions.Mid( MVTEMP ,(int)( 1 ) ,(int)( 5 ) ) ) ) ; 
                } 
            
            else 
                {
                __context__.SourceCodeLine = 91;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Byte( MVTEMP , (int)( 2 ) ) == 68))  ) ) 
                    { 
                    __context__.SourceCodeLine = 91;
                    MULTIVIEW_WINSRC[ 3 ]  .Value = (ushort) ( (Functions.Atoi( Functions.Mid( MVTEMP ,(int)( 1 ) ,(int)( 5 ) ) ) + 4) ) ; 
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 92;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Byte( MVTEMP , (int)( 2 ) ) == 79))  ) ) 
                        { 
                        __context__.SourceCodeLine = 92;
                        MULTIVIEW_WINSRC[ 3 ]  .Value = (ushort) ( 0 ) ; 
                        } 
                    
                    }
                
                }
            
            } 
        
        __context__.SourceCodeLine = 95;
        // Same decoding for window 4, the last window this method reads on each pass.
        if ( Functions.TestForTrue  ( ( Functions.Find( "WIN4" , MVTEMP ))  ) ) 
            { 
            __context__.SourceCodeLine = 97;
            GARBAGE  .UpdateValue ( Functions.Remove ( ( Functions.Find( "WIN4" , MVTEMP ) + Functions.Length( "WIN4" )) , MVTEMP )  ) ; 
            __context__.SourceCodeLine = 98;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Byte( MVTEMP , (int)( 1 ) ) == 73))  ) ) 
                { 
                __context__.SourceCodeLine = 98;
                MULTIVIEW_WINSRC[ 4 ]  .Value = (ushort) ( Functions.Atoi( Functions.Mid( MVTEMP ,(int)( 1 ) ,(int)( 5 ) ) ) ) ; 
                } 
            
            else 
                {
                __context__.SourceCodeLine = 99;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Byte( MVTEMP , (int)( 2 ) ) == 68))  ) ) 
                    { 
                    __context__.SourceCodeLine = 99;
                    MULTIVIEW_WINSRC[ 4 ]  .Value = (ushort) ( (Functions.Atoi( Functions.Mid( MVTEMP ,(int)( 1 ) ,(int)( 5 ) ) ) + 4) ) ; 
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 100;
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Byte( MVTEMP , (int)( 2 ) ) == 79))  ) ) 
                        { 
                        __context__.SourceCodeLine = 100;
                        MULTIVIEW_WINSRC[ 4 ]  .Value = (ushort) ( 0 ) ; 
                        } 
                    
                    }
                
                }
            
            } 
        
        __context__.SourceCodeLine = 102;
        // If MVTEMP still holds WIN text after the four tags, for example a repeated WIN1, this
        // re-runs the decoding on the remainder 20 units later. Otherwise the callback clears
        // MVTEMP.
        CreateWait ( "__SPLS_TMPVAR__WAITLABEL_81__" , 20 , __SPLS_TMPVAR__WAITLABEL_81___Callback ) ;
        
        }
        
    /// <summary>
    /// Runs 20 units after SYNCMVWINSRC. Because it calls SYNCMVWINSRC, which schedules this same
    /// wait again, decoding continues in 20-unit steps until MVTEMP holds no WIN text or
    /// CancelAllWait stops it.
    /// </summary>
    public void __SPLS_TMPVAR__WAITLABEL_81___CallbackFn( object stateInfo )
        {
            
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 102;
                if ( Functions.TestForTrue  ( ( Functions.Find( "WIN" , MVTEMP ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 102;
                    SYNCMVWINSRC ( __context__ ) ; 
                    } 
                
                else 
                    { 
                    __context__.SourceCodeLine = 102;
                    Functions.ClearBuffer ( MVTEMP ) ; 
                    } 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Makes MULTIVIEW_MODE one-hot on MV_M: element MV_M is driven to 1 and the other five to 0.
    /// Each element is written only when its current value differs, so outputs that are already
    /// right are not rewritten. With MV_M at 3, elements 1, 2, 4, 5 and 6 go low and element 3 goes
    /// high. With MV_M at 0, all six go low.
    /// </summary>
    private void SYNCMV_MODE (  SplusExecutionContext __context__ ) 
        { 
        ushort MODE = 0;
        
        
        __context__.SourceCodeLine = 108;
        // MODE runs from 1 to 6 to match the 1-based MULTIVIEW_MODE elements.
        for ( MODE = 1; MODE <= 6; MODE++ )
            { 
            __context__.SourceCodeLine = 110;
            // The first test lowers a stale high output and the second raises the selected one.
            // Both compare against the current value first, so each pass writes only the outputs
            // that change.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt( ( MV_M != MODE ) ) )  &&  Functions.TestForTrue ( Functions.BoolToInt( ( MULTIVIEW_MODE[ MODE ] .Value != 0 ) ) )  )))  ) 
                {
                __context__.SourceCodeLine = 110;
                MULTIVIEW_MODE[ MODE ] .Value = (ushort) ( 0 ) ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 111;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue ( Functions.BoolToInt( MV_M == MODE ) )  &&  Functions.TestForTrue ( Functions.BoolToInt( ( MULTIVIEW_MODE[ MODE ] .Value != 1 ) ) )  )))  ) 
                    {
                    __context__.SourceCodeLine = 111;
                    MULTIVIEW_MODE[ MODE ] .Value = (ushort) ( 1 ) ; 
                    }
                
                }
            
            __context__.SourceCodeLine = 108;
            } 
        
        
        }
        
    /// <summary>
    /// Takes one CRLF-terminated line from RX into TEMP and updates outputs from it. Tags are
    /// checked in a fixed order and the first match wins. It then calls itself to take the next
    /// line. When RX holds no full line, it sets READY to 1 and returns; apart from FunctionMain
    /// this is the only place READY goes back to 1, so every chain that RX_OnChange starts ends
    /// here. Recursion depth equals the number of complete lines waiting, which the 1000-character
    /// RX buffer bounds.
    /// </summary>
    private void PARSE (  SplusExecutionContext __context__ ) 
        { 
        ushort LEN = 0;
        
        
        __context__.SourceCodeLine = 118;
        // Without a full line, any partial text stays in RX until a later change event completes
        // it.
        if ( Functions.TestForTrue  ( ( Functions.Find( "\r\n" , RX ))  ) ) 
            { 
            __context__.SourceCodeLine = 120;
            // Remove with a string takes everything through the first CRLF, so TEMP keeps the
            // delimiter at its end. The length arithmetic in later branches counts those two
            // characters.
            TEMP  .UpdateValue ( Functions.Remove ( "\r\n" , RX )  ) ; 
            __context__.SourceCodeLine = 121;
            // Only a line that starts with SW takes this branch; every other branch searches for
            // its tag anywhere in the line. Because this test comes first, an SW line is never
            // handled by the later branches.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (Functions.Mid( TEMP , (int)( 1 ) , (int)( 2 ) ) == "SW"))  ) ) 
                { 
                __context__.SourceCodeLine = 123;
                // Checks run MV, then IN, then NDI, then NONE. A line holding both IN and NDI
                // counts as IN, and a line matching none leaves VIDOUT unchanged.
                if ( Functions.TestForTrue  ( ( Functions.Find( "MV" , TEMP ))  ) ) 
                    { 
                    __context__.SourceCodeLine = 123;
                    VIDOUT.Value = (ushort) ( 10 ) ; 
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 124;
                    if ( Functions.TestForTrue  ( ( Functions.Find( "IN" , TEMP ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 124;
                        // Atoi returns the first run of digits anywhere in the line, so the input
                        // number must be the first number in it. A line whose first number is 3
                        // sets VIDOUT to 3.
                        VIDOUT.Value = (ushort) ( Functions.Atoi( TEMP ) ) ; 
                        } 
                    
                    else 
                        {
                        __context__.SourceCodeLine = 125;
                        if ( Functions.TestForTrue  ( ( Functions.Find( "NDI" , TEMP ))  ) ) 
                            { 
                            __context__.SourceCodeLine = 125;
                            // An NDI source numbered 2 gives 6, which keeps NDI values above the
                            // IN values in the same output.
                            VIDOUT.Value = (ushort) ( (Functions.Atoi( TEMP ) + 4) ) ; 
                            } 
                        
                        else 
                            {
                            __context__.SourceCodeLine = 126;
                            if ( Functions.TestForTrue  ( ( Functions.Find( "NONE" , TEMP ))  ) ) 
                                { 
                                __context__.SourceCodeLine = 126;
                                VIDOUT.Value = (ushort) ( 9 ) ; 
                                } 
                            
                            }
                        
                        }
                    
                    }
                
                } 
            
            else 
                {
                __context__.SourceCodeLine = 130;
                // Each matching line adds one scan entry. Once NDICHNO reaches 50, further lines
                // are dropped, because LISTITEMTEMP and LISTITEM__DOLLAR__ only have slots 1 to
                // 50.
                if ( Functions.TestForTrue  ( ( Functions.Find( "NDI_SCAN_CHN_LIST" , TEMP ))  ) ) 
                    { 
                    if ( NDICHNO < 50 )
                        {
                        __context__.SourceCodeLine = 132;
                        // Incremented before use, so the first entry after a reset goes to slot 1
                        // and ITEMLISTSIZE always equals the highest filled slot.
                        NDICHNO = (ushort) ( (NDICHNO + 1) ) ; 
                        __context__.SourceCodeLine = 133;
                        ITEMLISTSIZE.Value = (ushort) ( NDICHNO ) ; 
                        __context__.SourceCodeLine = 134;
                        // Find gives the position of the first space, and Remove strips that many
                        // characters. This deletes the leading tag together with the space after
                        // it.
                        GARBAGE  .UpdateValue ( Functions.Remove ( Functions.Find( " " , TEMP ) , TEMP )  ) ; 
                        __context__.SourceCodeLine = 135;
                        // LEN is the position of the first " TX " marker in the remaining text, or
                        // 0 when the marker is missing.
                        LEN = (ushort) ( Functions.Find( " TX " , TEMP ) ) ; 
                        __context__.SourceCodeLine = 136;
                        // The entry joins the text before the marker, plus the marker's leading
                        // space, to the text after the marker, and drops the last two characters,
                        // which are the CRLF from the Remove above. For TEMP "AB TX CD\r\n" (10
                        // characters), LEN is 3 and the first part is "AB ". The second part
                        // starts at 7 with length 10 minus 8, which is 2, giving "AB CD". Each
                        // slot holds up to 100 characters.
                        LISTITEMTEMP [ NDICHNO]  .UpdateValue ( Functions.Mid ( TEMP , (int)( 1 ) , (int)( LEN ) ) + Functions.Mid ( TEMP , (int)( (LEN + 4) ) , (int)( (Functions.Length( TEMP ) - (LEN + 5)) ) )  ) ; 
                        __context__.SourceCodeLine = 137;
                        // The same text is published on the list output, so a LISTITEM press with
                        // the same index resends exactly what is shown.
                        LISTITEM__DOLLAR__[ NDICHNO] .UpdateValue ( Functions.Mid ( TEMP , (int)( 1 ) , (int)( LEN ) ) + Functions.Mid ( TEMP , (int)( (LEN + 4) ) , (int)( (Functions.Length( TEMP ) - (LEN + 5)) ) )  ) ; 
                        }
                    } 
                
                else 
                    {
                    __context__.SourceCodeLine = 141;
                    // Tags are tested IN1 to IN4, then NDI1 to NDI4, and only the first one found
                    // is used, so each line updates a single output. NO anywhere in the line sets
                    // that output to 0; any other line sets it to 1.
                    if ( Functions.TestForTrue  ( ( Functions.Find( "VIDIN_SIG" , TEMP ))  ) ) 
                        { 
                        __context__.SourceCodeLine = 143;
                        if ( Functions.TestForTrue  ( ( Functions.Find( "IN1" , TEMP ))  ) ) 
                            {
                            __context__.SourceCodeLine = 143;
                            if ( Functions.TestForTrue  ( ( Functions.Find( "NO" , TEMP ))  ) ) 
                                {
                                __context__.SourceCodeLine = 143;
                                VIDEO_SIGNAL[ 1 ] .Value = (ushort) ( 0 ) ; 
                                }
                            
                            else 
                                {
                                __context__.SourceCodeLine = 143;
                                VIDEO_SIGNAL[ 1 ] .Value = (ushort) ( 1 ) ; 
                                }
                            
                            }
                        
                        else 
                            {
                            __context__.SourceCodeLine = 144;
                            if ( Functions.TestForTrue  ( ( Functions.Find( "IN2" , TEMP ))  ) ) 
                                {
                                __context__.SourceCodeLine = 144;
                                if ( Functions.TestForTrue  ( ( Functions.Find( "NO" , TEMP ))  ) ) 
                                    {
                                    __context__.SourceCodeLine = 144;
                                    VIDEO_SIGNAL[ 2 ] .Value = (ushort) ( 0 ) ; 
                                    }
                                
                                else 
                                    {
                                    __context__.SourceCodeLine = 144;
                                    VIDEO_SIGNAL[ 2 ] .Value = (ushort) ( 1 ) ; 
                                    }
                                
                                }
                            
                            else 
                                {
                                __context__.SourceCodeLine = 145;
                                if ( Functions.TestForTrue  ( ( Functions.Find( "IN3" , TEMP ))  ) ) 
                                    {
                                    __context__.SourceCodeLine = 145;
                                    if ( Functions.TestForTrue  ( ( Functions.Find( "NO" , TEMP ))  ) ) 
                                        {
                                        __context__.SourceCodeLine = 145;
                                        VIDEO_SIGNAL[ 3 ] .Value = (ushort) ( 0 ) ; 
                                        }
                                    
                                    else 
                                        {
                                        __context__.SourceCodeLine = 145;
                                        VIDEO_SIGNAL[ 3 ] .Value = (ushort) ( 1 ) ; 
                                        }
                                    
                                    }
                                
                                else 
                                    {
                                    __context__.SourceCodeLine = 146;
                                    if ( Functions.TestForTrue  ( ( Functions.Find( "IN4" , TEMP ))  ) ) 
                                        {
                                        __context__.SourceCodeLine = 146;
                                        if ( Functions.TestForTrue  ( ( Functions.Find( "NO" , TEMP ))  ) ) 
                                            {
                                            __context__.SourceCodeLine = 146;
                                            VIDEO_SIGNAL[ 4 ] .Value = (ushort) ( 0 ) ; 
                                            }
                                        
                                        else 
                                            {
                                            __context__.SourceCodeLine = 146;
                                            VIDEO_SIGNAL[ 4 ] .Value = (ushort) ( 1 ) ; 
                                            }
                                        
                                        }
                                    
                                    else 
                                        {
                                        __context__.SourceCodeLine = 147;
                                        // NDI tags map onto elements 5 to 8, four above their
                                        // numbers, the same offset used for VIDOUT.
                                        if ( Functions.TestForTrue  ( ( Functions.Find( "NDI1" , TEMP ))  ) ) 
                                            {
                                            __context__.SourceCodeLine = 147;
                                            if ( Functions.TestForTrue  ( ( Functions.Find( "NO" , TEMP ))  ) ) 
                                                {
                                                __context__.SourceCodeLine = 147;
                                                VIDEO_SIGNAL[ 5 ] .Value = (ushort) ( 0 ) ; 
                                                }
                                            
                                            else 
                                                {
                                                __context__.SourceCodeLine = 147;
                                                VIDEO_SIGNAL[ 5 ] .Value = (ushort) ( 1 ) ; 
                                                }
                                            
                                            }
                                        
                                        else 
                                            {
                                            __context__.SourceCodeLine = 148;
                                            if ( Functions.TestForTrue  ( ( Functions.Find( "NDI2" , TEMP ))  ) ) 
                                                {
                                                __context__.SourceCodeLine = 148;
                                                if ( Functions.TestForTrue  ( ( Functions.Find( "NO" , TEMP ))  ) ) 
                                                    {
                                                    __context__.SourceCodeLine = 148;
                                                    VIDEO_SIGNAL[ 6 ] .Value = (ushort) ( 0 ) ; 
                                                    }
                                                
                                                else 
                                                    {
                                                    __context__.SourceCodeLine = 148;
                                                    VIDEO_SIGNAL[ 6 ] .Value = (ushort) ( 1 ) ; 
                                                    }
                                                
                                                }
                                            
                                            else 
                                                {
                                                __context__.SourceCodeLine = 149;
                                                if ( Functions.TestForTrue  ( ( Functions.Find( "NDI3" , TEMP ))  ) ) 
                                                    {
                                                    __context__.SourceCodeLine = 149;
                                                    if ( Functions.TestForTrue  ( ( Functions.Find( "NO" , TEMP ))  ) ) 
                                                        {
                                                        __context__.SourceCodeLine = 149;
                                                        VIDEO_SIGNAL[ 7 ] .Value = (ushort) ( 0 ) ; 
                                                        }
                                                    
                                                    else 
                                                        {
                                                        __context__.SourceCodeLine = 149;
                                                        VIDEO_SIGNAL[ 7 ] .Value = (ushort) ( 1 ) ; 
                                                        }
                                                    
                                                    }
                                                
                                                else 
                                                    {
                                                    __context__.SourceCodeLine = 150;
                                                    if ( Functions.TestForTrue  ( ( Functions.Find( "NDI4" , TEMP ))  ) ) 
                                                        {
                                                        __context__.SourceCodeLine = 150;
                                                        if ( Functions.TestForTrue  ( ( Functions.Find( "NO" , TEMP ))  ) ) 
                                                            {
                                                            __context__.SourceCodeLine = 150;
                                                            VIDEO_SIGNAL[ 8 ] .Value = (ushort) ( 0 ) ; 
                                                            }
                                                        
                                                        else 
                                                            {
                                                            __context__.SourceCodeLine = 150;
                                                            VIDEO_SIGNAL[ 8 ] .Value = (ushort) ( 1 ) ; 
                                                            }
                                                        
                                                        }
                                                    
                                                    }
                                                
                                                }
                                            
                                            }
                                        
                                        }
                                    
                                    }
                                
                                }
                            
                            }
                        
                        } 
                    
                    else 
                        {
                        __context__.SourceCodeLine = 152;
                        // Layout names are matched without regard to case, in the order
                        // FULLSCREEN, PIP, SBS, LBRS, PYRAMID, QUAD, giving MV_M 1 to 6. Every
                        // layout except FULLSCREEN also sets VIDOUT to 10; FULLSCREEN leaves
                        // VIDOUT for the next SW reply to set. A line with no known name leaves
                        // MV_M and the mode outputs unchanged.
                        if ( Functions.TestForTrue  ( ( Functions.Find( "MV_LAYOUT" , TEMP ))  ) ) 
                            { 
                            __context__.SourceCodeLine = 154;
                            if ( Functions.TestForTrue  ( ( Functions.FindNoCase( "FULLSCREEN" , TEMP ))  ) ) 
                                { 
                                __context__.SourceCodeLine = 154;
                                MV_M = (ushort) ( 1 ) ; 
                                __context__.SourceCodeLine = 154;
                                SYNCMV_MODE ( __context__ ) ; 
                                } 
                            
                            else 
                                {
                                __context__.SourceCodeLine = 155;
                                if ( Functions.TestForTrue  ( ( Functions.FindNoCase( "PIP" , TEMP ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 155;
                                    MV_M = (ushort) ( 2 ) ; 
                                    __context__.SourceCodeLine = 155;
                                    VIDOUT.Value = (ushort) ( 10 ) ; 
                                    __context__.SourceCodeLine = 155;
                                    SYNCMV_MODE ( __context__ ) ; 
                                    } 
                                
                                else 
                                    {
                                    __context__.SourceCodeLine = 156;
                                    if ( Functions.TestForTrue  ( ( Functions.FindNoCase( "SBS" , TEMP ))  ) ) 
                                        { 
                                        __context__.SourceCodeLine = 156;
                                        MV_M = (ushort) ( 3 ) ; 
                                        __context__.SourceCodeLine = 156;
                                        VIDOUT.Value = (ushort) ( 10 ) ; 
                                        __context__.SourceCodeLine = 156;
                                        SYNCMV_MODE ( __context__ ) ; 
                                        } 
                                    
                                    else 
                                        {
                                        __context__.SourceCodeLine = 157;
                                        if ( Functions.TestForTrue  ( ( Functions.FindNoCase( "LBRS" , TEMP ))  ) ) 
                                            { 
                                            __context__.SourceCodeLine = 157;
                                            MV_M = (ushort) ( 4 ) ; 
                                            __context__.SourceCodeLine = 157;
                                            VIDOUT.Value = (ushort) ( 10 ) ; 
                                            __context__.SourceCodeLine = 157;
                                            SYNCMV_MODE ( __context__ ) ; 
                                            } 
                                        
                                        else 
                                            {
                                            __context__.SourceCodeLine = 158;
                                            if ( Functions.TestForTrue  ( ( Functions.FindNoCase( "PYRAMID" , TEMP ))  ) ) 
                                                { 
                                                __context__.SourceCodeLine = 158;
                                                MV_M = (ushort) ( 5 ) ; 
                                                __context__.SourceCodeLine = 158;
                                                VIDOUT.Value = (ushort) ( 10 ) ; 
                                                __context__.SourceCodeLine = 158;
                                                SYNCMV_MODE ( __context__ ) ; 
                                                } 
                                            
                                            else 
                                                {
                                                __context__.SourceCodeLine = 159;
                                                if ( Functions.TestForTrue  ( ( Functions.FindNoCase( "QUAD" , TEMP ))  ) ) 
                                                    { 
                                                    __context__.SourceCodeLine = 159;
                                                    MV_M = (ushort) ( 6 ) ; 
                                                    __context__.SourceCodeLine = 159;
                                                    VIDOUT.Value = (ushort) ( 10 ) ; 
                                                    __context__.SourceCodeLine = 159;
                                                    SYNCMV_MODE ( __context__ ) ; 
                                                    } 
                                                
                                                }
                                            
                                            }
                                        
                                        }
                                    
                                    }
                                
                                }
                            
                            __context__.SourceCodeLine = 160;
                            // Sent after every layout line, whether a name matched or not, so the
                            // window outputs follow the new layout. MakeString writes the
                            // formatted text straight to TX.
                            MakeString ( TX , "GET MV_WIN_SRC\r\n") ; 
                            } 
                        
                        else 
                            {
                            __context__.SourceCodeLine = 162;
                            // Tested only after MV_LAYOUT, so a line containing both tags is
                            // treated as a layout line and is never split into windows here.
                            if ( Functions.TestForTrue  ( ( Functions.Find( "MV_WIN_SRC" , TEMP ))  ) ) 
                                { 
                                __context__.SourceCodeLine = 164;
                                // Copied because SYNCMVWINSRC consumes its buffer, while the
                                // layout checks below still need the whole line in TEMP.
                                MVTEMP  .UpdateValue ( TEMP  ) ; 
                                __context__.SourceCodeLine = 164;
                                // Runs before the layout checks. It also schedules the 20-unit
                                // re-check wait for any WIN text that is left over.
                                SYNCMVWINSRC ( __context__ ) ; 
                                __context__.SourceCodeLine = 165;
                                // Same layout matching as the MV_LAYOUT branch, applied to the
                                // window-source line, but without sending another GET MV_WIN_SRC;
                                // this avoids a request loop between the two branches.
                                if ( Functions.TestForTrue  ( ( Functions.FindNoCase( "FULLSCREEN" , TEMP ))  ) ) 
                                    { 
                                    __context__.SourceCodeLine = 165;
                                    MV_M = (ushort) ( 1 ) ; 
                                    __context__.SourceCodeLine = 165;
                                    SYNCMV_MODE ( __context__ ) ; 
                                    } 
                                
                                else 
                                    {
                                    __context__.SourceCodeLine = 166;
                                    if ( Functions.TestForTrue  ( ( Functions.FindNoCase( "PIP" , TEMP ))  ) ) 
                                        { 
                                        __context__.SourceCodeLine = 166;
                                        MV_M = (ushort) ( 2 ) ; 
                                        __context__.SourceCodeLine = 166;
                                        VIDOUT.Value = (ushort) ( 10 ) ; 
                                        __context__.SourceCodeLine = 166;
                                        SYNCMV_MODE ( __context__ ) ; 
                                        } 
                                    
                                    else 
                                        {
                                        __context__.SourceCodeLine = 167;
                                        if ( Functions.TestForTrue  ( ( Functions.FindNoCase( "SBS" , TEMP ))  ) ) 
                                            { 
                                            __context__.SourceCodeLine = 167;
                                            MV_M = (ushort) ( 3 ) ; 
                                            __context__.SourceCodeLine = 167;
                                            VIDOUT.Value = (ushort) ( 10 ) ; 
                                            __context__.SourceCodeLine = 167;
                                            SYNCMV_MODE ( __context__ ) ; 
                                            } 
                                        
                                        else 
                                            {
                                            __context__.SourceCodeLine = 168;
                                            if ( Functions.TestForTrue  ( ( Functions.FindNoCase( "LBRS" , TEMP ))  ) ) 
                                                { 
                                                __context__.SourceCodeLine = 168;
                                                MV_M = (ushort) ( 4 ) ; 
                                                __context__.SourceCodeLine = 168;
                                                VIDOUT.Value = (ushort) ( 10 ) ; 
                                                __context__.SourceCodeLine = 168;
                                                SYNCMV_MODE ( __context__ ) ; 
                                                } 
                                            
                                            else 
                                                {
                                                __context__.SourceCodeLine = 169;
                                                if ( Functions.TestForTrue  ( ( Functions.FindNoCase( "PYRAMID" , TEMP ))  ) ) 
                                                    { 
                                                    __context__.SourceCodeLine = 169;
                                                    MV_M = (ushort) ( 5 ) ; 
                                                    __context__.SourceCodeLine = 169;
                                                    VIDOUT.Value = (ushort) ( 10 ) ; 
                                                    __context__.SourceCodeLine = 169;
                                                    SYNCMV_MODE ( __context__ ) ; 
                                                    } 
                                                
                                                else 
                                                    {
                                                    __context__.SourceCodeLine = 170;
                                                    if ( Functions.TestForTrue  ( ( Functions.FindNoCase( "QUAD" , TEMP ))  ) ) 
                                                        { 
                                                        __context__.SourceCodeLine = 170;
                                                        MV_M = (ushort) ( 6 ) ; 
                                                        __context__.SourceCodeLine = 170;
                                                        VIDOUT.Value = (ushort) ( 10 ) ; 
                                                        __context__.SourceCodeLine = 170;
                                                        SYNCMV_MODE ( __context__ ) ; 
                                                        } 
                                                    
                                                    }
                                                
                                                }
                                            
                                            }
                                        
                                        }
                                    
                                    }
                                
                                } 
                            
                            else 
                                {
                                __context__.SourceCodeLine = 172;
                                // COM anywhere in the line, matched case-sensitively, sets
                                // UART_MODE_COM. Any other UART_MODE line clears it.
                                if ( Functions.TestForTrue  ( ( Functions.Find( "UART_MODE" , TEMP ))  ) ) 
                                    {
                                    __context__.SourceCodeLine = 172;
                                    if ( Functions.TestForTrue  ( ( Functions.Find( "COM" , TEMP ))  ) ) 
                                        {
                                        __context__.SourceCodeLine = 172;
                                        UART_MODE_COM.Value = (ushort) ( 1 ) ; 
                                        }
                                    
                                    else 
                                        {
                                        __context__.SourceCodeLine = 172;
                                        UART_MODE_COM.Value = (ushort) ( 0 ) ; 
                                        }
                                    
                                    }
                                
                                else 
                                    {
                                    __context__.SourceCodeLine = 173;
                                    // ON anywhere in the line, matched case-sensitively, sets
                                    // MULTIVIEW_FB. Any other MV_ENABLE line clears it.
                                    if ( Functions.TestForTrue  ( ( Functions.Find( "MV_ENABLE" , TEMP ))  ) ) 
                                        {
                                        __context__.SourceCodeLine = 173;
                                        if ( Functions.TestForTrue  ( ( Functions.Find( "ON" , TEMP ))  ) ) 
                                            {
                                            __context__.SourceCodeLine = 173;
                                            MULTIVIEW_FB.Value = (ushort) ( 1 ) ; 
                                            }
                                        
                                        else 
                                            {
                                            __context__.SourceCodeLine = 173;
                                            MULTIVIEW_FB.Value = (ushort) ( 0 ) ; 
                                            }
                                        
                                        }
                                    
                                    else 
                                        {
                                        __context__.SourceCodeLine = 174;
                                        // The tag includes its trailing space. ON elsewhere in
                                        // such a line sets HDCP_OUT, and any other HDCP OUT1 line
                                        // clears it.
                                        if ( Functions.TestForTrue  ( ( Functions.Find( "HDCP OUT1 " , TEMP ))  ) ) 
                                            {
                                            __context__.SourceCodeLine = 174;
                                            if ( Functions.TestForTrue  ( ( Functions.Find( "ON" , TEMP ))  ) ) 
                                                {
                                                __context__.SourceCodeLine = 174;
                                                HDCP_OUT.Value = (ushort) ( 1 ) ; 
                                                }
                                            
                                            else 
                                                {
                                                __context__.SourceCodeLine = 174;
                                                HDCP_OUT.Value = (ushort) ( 0 ) ; 
                                                }
                                            
                                            }
                                        
                                        else 
                                            {
                                            __context__.SourceCodeLine = 175;
                                            if ( Functions.TestForTrue  ( ( Functions.Find( "VIDOUT_CONNECT OUT1" , TEMP ))  ) ) 
                                                {
                                                __context__.SourceCodeLine = 175;
                                                // The leading space keeps " CONN" from matching
                                                // CONNECT in the tag itself, since the tag has an
                                                // underscore before CONNECT. Without the space,
                                                // every such line would set the output.
                                                if ( Functions.TestForTrue  ( ( Functions.Find( " CONN" , TEMP ))  ) ) 
                                                    {
                                                    __context__.SourceCodeLine = 175;
                                                    HDMIOUTFB.Value = (ushort) ( 1 ) ; 
                                                    }
                                                
                                                else 
                                                    {
                                                    __context__.SourceCodeLine = 175;
                                                    HDMIOUTFB.Value = (ushort) ( 0 ) ; 
                                                    }
                                                
                                                }
                                            
                                            else 
                                                {
                                                __context__.SourceCodeLine = 176;
                                                if ( Functions.TestForTrue  ( ( Functions.Find( "VIDOUT_CONNECT USB" , TEMP ))  ) ) 
                                                    {
                                                    __context__.SourceCodeLine = 176;
                                                    // Same leading-space test as for OUT1, here setting
                                                    // or clearing USBOUTFB.
                                                    if ( Functions.TestForTrue  ( ( Functions.Find( " CONN" , TEMP ))  ) ) 
                                                        {
                                                        __context__.SourceCodeLine = 176;
                                                        USBOUTFB.Value = (ushort) ( 1 ) ; 
                                                        }
                                                    
                                                    else 
                                                        {
                                                        __context__.SourceCodeLine = 176;
                                                        USBOUTFB.Value = (ushort) ( 0 ) ; 
                                                        }
                                                    
                                                    }
                                                
                                                else 
                                                    {
                                                    __context__.SourceCodeLine = 177;
                                                    // Handles one slot per line. The slot is the first
                                                    // number in the line, read by Atoi, and it must be 1
                                                    // to 4, the range of NDI_LINK.
                                                    if ( Functions.TestForTrue  ( ( Functions.Find( "NDI_IN_SRC " , TEMP ))  ) ) 
                                                        { 
                                                        __context__.SourceCodeLine = 179;
                                                        // Only lines longer than 14 characters carry a name.
                                                        // "NDI_IN_SRC 1\r\n" is exactly 14 characters, so
                                                        // such a line publishes NONE for slot 1.
                                                        if ( Functions.TestForTrue  ( ( Functions.BoolToInt( ( Functions.Length( TEMP ) > 14 ) ))  ) ) 
                                                            {
                                                            __context__.SourceCodeLine = 179;
                                                            // The name is taken from position 14 with a length
                                                            // of the line length minus 15. This assumes the line
                                                            // begins with the 11-character tag, a one-digit slot
                                                            // and a space. For "NDI_IN_SRC 2 XY\r\n" (17
                                                            // characters), Atoi gives slot 2, and Mid from 14
                                                            // for 2 characters gives "XY", leaving out the CRLF.
                                                            MakeString ( NDI_LINK[ Functions.Atoi( TEMP ) ] , "{0}", Functions.Mid( TEMP ,(int)( 14 ) ,(int)( (Functions.Length( TEMP ) - 15) ) )) ; 
                                                            }
                                                        
                                                        else 
                                                            {
                                                            __context__.SourceCodeLine = 180;
                                                            MakeString ( NDI_LINK[ Functions.Atoi( TEMP ) ] , "NONE") ; 
                                                            }
                                                        
                                                        }
                                                    
                                                    }
                                                
                                                }
                                            
                                            }
                                        
                                        }
                                    
                                    }
                                
                                }
                            
                            }
                        
                        }
                    
                    }
                
                }
                
                __context__.SourceCodeLine = 182;
                // Calls itself for the next buffered line. Each pass removes one line, so the
                // chain ends once RX has no CRLF left.
                PARSE ( __context__ ) ; 
                } 
            
            else 
                { 
                __context__.SourceCodeLine = 184;
                // Reached only when no full line remains, which lets the next RX change start a
                // new parse chain.
                READY = (ushort) ( 1 ) ; 
                } 
            
            
            }
            
        /// <summary>
        /// Starts a parse chain on an RX change only when READY is 1. Clearing READY before parsing
        /// means a change event that arrives during the chain is skipped, and its data waits in RX
        /// for the running chain or the next change to pick up.
        /// </summary>
        object RX_OnChange_0 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(args);
                
                
                __context__.SourceCodeLine = 187;
                if ( Functions.TestForTrue  ( ( READY)  ) ) 
                    {
                    __context__.SourceCodeLine = 187;
                    READY = (ushort) ( 0 ) ; 
                    __context__.SourceCodeLine = 187;
                    PARSE ( __context__ ) ; 
                    }
                
                
            }
                
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( args); }
            return this;
            
        }
        
    /// <summary>
    /// Restarts polling on a press. CancelAllWait drops every pending wait of this module,
    /// including queued queries, the repeat wait and any window re-check wait. A fresh POLLSTART
    /// follows 50 units later, so a press replaces the running cycle instead of adding a second
    /// one.
    /// </summary>
    object SYNC_OnPush_1 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(args);
                
                
                __context__.SourceCodeLine = 188;
                CancelAllWait ( ) ; 
                __context__.SourceCodeLine = 188;
                CreateWait ( "__SPLS_TMPVAR__WAITLABEL_82__" , 50 , __SPLS_TMPVAR__WAITLABEL_82___Callback ) ;
                
                
            }
                
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( args); }
            return this;
            
        }
        
    /// <summary>
    /// Fires 50 units after the SYNC press. POLLSTART still does nothing unless TCP_STATUS is 2 at
    /// this moment.
    /// </summary>
    public void __SPLS_TMPVAR__WAITLABEL_82___CallbackFn( object stateInfo )
        {
            
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 188;
                POLLSTART ( __context__ ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Only a change to 2 restarts polling. For any other value, already scheduled waits still fire
    /// and their queries are still sent to TX; only a new POLLSTART is blocked until the value is 2
    /// again.
    /// </summary>
    object TCP_STATUS_OnChange_2 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(args);
                
                
                __context__.SourceCodeLine = 189;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt (TCP_STATUS  .UshortValue == 2))  ) ) 
                    {
                    __context__.SourceCodeLine = 189;
                    CancelAllWait ( ) ; 
                    __context__.SourceCodeLine = 189;
                    CreateWait ( "__SPLS_TMPVAR__WAITLABEL_83__" , 50 , __SPLS_TMPVAR__WAITLABEL_83___Callback ) ;
                    }
                
                
            }
                
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( args); }
            return this;
            
        }
        
    /// <summary>
    /// Same 50-unit delayed restart as on the SYNC path, after the waits were cancelled.
    /// </summary>
    public void __SPLS_TMPVAR__WAITLABEL_83___CallbackFn( object stateInfo )
        {
            
            try
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 189;
                POLLSTART ( __context__ ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            
        }
        
    /// <summary>
    /// Sends the stored entry chosen by the press to the slot last picked on NDILINKFB, and shows
    /// it on that slot's NDI_LINK output at once, before any reply arrives. The next NDI_IN_SRC
    /// poll overwrites it with the reported value. An NDILINKFB press must come first, since
    /// NDILINK_X starts at 0 and NDI_LINK only has elements 1 to 4.
    /// </summary>
    object LISTITEM_OnPush_3 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(args);
                
                ushort LISTID = 0;
                
                
                __context__.SourceCodeLine = 194;
                // The pressed element's 1-based index, 1 to 50, which is the same slot number the
                // scan used when it stored the entry in LISTITEMTEMP.
                LISTID = (ushort) ( Functions.GetLastModifiedArrayIndex( args ) ) ; 
                __context__.SourceCodeLine = 195;
                // With NDILINK_X at 2 and the entry "AB CD", TX gets "SET NDI_IN_SRC 2 AB CD"
                // followed by CRLF. A slot above NDICHNO sends whatever text that slot still holds
                // from an earlier scan.
                MakeString ( TX , "SET NDI_IN_SRC {0:d} {1}\r\n" , (short)NDILINK_X, LISTITEMTEMP[ LISTID ] ) ; 
                __context__.SourceCodeLine = 196;
                MakeString ( NDI_LINK[ NDILINK_X ] , "{0}", LISTITEMTEMP[ LISTID ] ) ; 
                
                
            }
                
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( args); }
            return this;
            
        }
        
    /// <summary>
    /// Only records which of the four slot inputs was pressed last. Nothing is sent until a
    /// LISTITEM press.
    /// </summary>
    object NDILINKFB_OnPush_4 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs args = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(args);
                
                
                __context__.SourceCodeLine = 199;
                NDILINK_X = (ushort) ( Functions.GetLastModifiedArrayIndex( args ) ) ; 
                
                
            }
                
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( args); }
            return this;
            
        }
        
    /// <summary>
    /// Runs once the module starts. It waits for initialization to finish, sets READY to 1 so RX
    /// parsing can begin, clears the scan count, and starts the first poll cycle when POLL is 1.
    /// When POLL is not 1, polling waits for a SYNC press or for TCP_STATUS to change to 2.
    /// </summary>
    public override object FunctionMain (  object __obj__ )
        { 
        try
        {
            SplusExecutionContext __context__ = SplusFunctionMainStartCode();
            
            
            __context__.SourceCodeLine = 203;
            // Blocks until the runtime has finished initializing, so the POLL test below sees the
            // configured parameter value.
            WaitForInitializationComplete ( ) ; 
            __context__.SourceCodeLine = 204;
            READY = (ushort) ( 1 ) ; 
            __context__.SourceCodeLine = 205;
            NDICHNO = (ushort) ( 0 ) ; 
            __context__.SourceCodeLine = 206;
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt (POLL.Value == 1))  ) ) 
                {
                __context__.SourceCodeLine = 206;
                POLLSTART ( __context__ ) ; 
                }
            
            
        }
        catch(Exception e) { ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler( ); }
        return __obj__;
        }
        
    /// <summary>
    /// Builds every buffer, signal and wait delegate, then registers the event handlers. It has to
    /// run before FunctionMain or any event, because every handler uses these objects. Each signal
    /// is created with its index constant and added to the matching list under that same index.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        SocketInfo __socketinfo__ = new SocketInfo( 1, this );
        InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
        
        _SplusNVRAM = new SplusNVRAM( this );
        
        // TEMP, MVTEMP and GARBAGE each hold up to 500 characters, half the 1000-character RX
        // buffer, so a single line is limited to 500 characters once it is in TEMP.
        TEMP  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 500, this );
        MVTEMP  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 500, this );
        GARBAGE  = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 500, this );
        // 51 entries so that indices 1 to 50 line up with NDICHNO and LISTITEM; each entry holds
        // up to 100 characters.
        LISTITEMTEMP  = new CrestronString[ 51 ];
        for( uint i = 0; i < 51; i++ )
            LISTITEMTEMP [i] = new CrestronString( Crestron.Logos.SplusObjects.CrestronStringEncoding.eEncodingASCII, 100, this );
        
        SYNC = new Crestron.Logos.SplusObjects.DigitalInput( SYNC__DigitalInput__, this );
        m_DigitalInputList.Add( SYNC__DigitalInput__, SYNC );
        
        // InOutArray elements are 1-based, hence i+1 for the element and the base constant plus i
        // for the signal index. NDILINKFB element 1 is digital input 1, and element 4 is input 4.
        NDILINKFB = new InOutArray<DigitalInput>( 4, this );
        for( uint i = 0; i < 4; i++ )
        {
            NDILINKFB[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( NDILINKFB__DigitalInput__ + i, NDILINKFB__DigitalInput__, this );
            m_DigitalInputList.Add( NDILINKFB__DigitalInput__ + i, NDILINKFB[i+1] );
        }
        
        // Elements 1 to 50 map to digital inputs 5 to 54, directly after NDILINKFB.
        LISTITEM = new InOutArray<DigitalInput>( 50, this );
        for( uint i = 0; i < 50; i++ )
        {
            LISTITEM[i+1] = new Crestron.Logos.SplusObjects.DigitalInput( LISTITEM__DigitalInput__ + i, LISTITEM__DigitalInput__, this );
            m_DigitalInputList.Add( LISTITEM__DigitalInput__ + i, LISTITEM[i+1] );
        }
        
        MULTIVIEW_FB = new Crestron.Logos.SplusObjects.DigitalOutput( MULTIVIEW_FB__DigitalOutput__, this );
        m_DigitalOutputList.Add( MULTIVIEW_FB__DigitalOutput__, MULTIVIEW_FB );
        
        HDMIOUTFB = new Crestron.Logos.SplusObjects.DigitalOutput( HDMIOUTFB__DigitalOutput__, this );
        m_DigitalOutputList.Add( HDMIOUTFB__DigitalOutput__, HDMIOUTFB );
        
        USBOUTFB = new Crestron.Logos.SplusObjects.DigitalOutput( USBOUTFB__DigitalOutput__, this );
        m_DigitalOutputList.Add( USBOUTFB__DigitalOutput__, USBOUTFB );
        
        UART_MODE_COM = new Crestron.Logos.SplusObjects.DigitalOutput( UART_MODE_COM__DigitalOutput__, this );
        m_DigitalOutputList.Add( UART_MODE_COM__DigitalOutput__, UART_MODE_COM );
        
        HDCP_OUT = new Crestron.Logos.SplusObjects.DigitalOutput( HDCP_OUT__DigitalOutput__, this );
        m_DigitalOutputList.Add( HDCP_OUT__DigitalOutput__, HDCP_OUT );
        
        // Elements 1 to 6 map to digital outputs 5 to 10, directly before VIDEO_SIGNAL's outputs
        // 11 to 18.
        MULTIVIEW_MODE = new InOutArray<DigitalOutput>( 6, this );
        for( uint i = 0; i < 6; i++ )
        {
            MULTIVIEW_MODE[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( MULTIVIEW_MODE__DigitalOutput__ + i, this );
            m_DigitalOutputList.Add( MULTIVIEW_MODE__DigitalOutput__ + i, MULTIVIEW_MODE[i+1] );
        }
        
        VIDEO_SIGNAL = new InOutArray<DigitalOutput>( 8, this );
        for( uint i = 0; i < 8; i++ )
        {
            VIDEO_SIGNAL[i+1] = new Crestron.Logos.SplusObjects.DigitalOutput( VIDEO_SIGNAL__DigitalOutput__ + i, this );
            m_DigitalOutputList.Add( VIDEO_SIGNAL__DigitalOutput__ + i, VIDEO_SIGNAL[i+1] );
        }
        
        TCP_STATUS = new Crestron.Logos.SplusObjects.AnalogInput( TCP_STATUS__AnalogSerialInput__, this );
        m_AnalogInputList.Add( TCP_STATUS__AnalogSerialInput__, TCP_STATUS );
        
        ITEMLISTSIZE = new Crestron.Logos.SplusObjects.AnalogOutput( ITEMLISTSIZE__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( ITEMLISTSIZE__AnalogSerialOutput__, ITEMLISTSIZE );
        
        VIDOUT = new Crestron.Logos.SplusObjects.AnalogOutput( VIDOUT__AnalogSerialOutput__, this );
        m_AnalogOutputList.Add( VIDOUT__AnalogSerialOutput__, VIDOUT );
        
        // Elements 1 to 4 map to outputs 3 to 6, between VIDOUT and the list outputs.
        MULTIVIEW_WINSRC = new InOutArray<AnalogOutput>( 4, this );
        for( uint i = 0; i < 4; i++ )
        {
            MULTIVIEW_WINSRC[i+1] = new Crestron.Logos.SplusObjects.AnalogOutput( MULTIVIEW_WINSRC__AnalogSerialOutput__ + i, this );
            m_AnalogOutputList.Add( MULTIVIEW_WINSRC__AnalogSerialOutput__ + i, MULTIVIEW_WINSRC[i+1] );
        }
        
        TX = new Crestron.Logos.SplusObjects.StringOutput( TX__AnalogSerialOutput__, this );
        m_StringOutputList.Add( TX__AnalogSerialOutput__, TX );
        
        // Fifty entries map to outputs 7 to 56, one for each possible scan slot.
        LISTITEM__DOLLAR__ = new InOutArray<StringOutput>( 50, this );
        for( uint i = 0; i < 50; i++ )
        {
            LISTITEM__DOLLAR__[i+1] = new Crestron.Logos.SplusObjects.StringOutput( LISTITEM__DOLLAR____AnalogSerialOutput__ + i, this );
            m_StringOutputList.Add( LISTITEM__DOLLAR____AnalogSerialOutput__ + i, LISTITEM__DOLLAR__[i+1] );
        }
        
        // Elements 1 to 4 map to outputs 57 to 60, the last block of the serial and analog output
        // numbering.
        NDI_LINK = new InOutArray<StringOutput>( 4, this );
        for( uint i = 0; i < 4; i++ )
        {
            NDI_LINK[i+1] = new Crestron.Logos.SplusObjects.StringOutput( NDI_LINK__AnalogSerialOutput__ + i, this );
            m_StringOutputList.Add( NDI_LINK__AnalogSerialOutput__ + i, NDI_LINK[i+1] );
        }
        
        // 1000-character receive buffer. PARSE removes lines from its front and leaves any partial
        // line in it.
        RX = new Crestron.Logos.SplusObjects.BufferInput( RX__AnalogSerialInput__, 1000, this );
        m_StringInputList.Add( RX__AnalogSerialInput__, RX );
        
        POLL = new UShortParameter( POLL__Parameter__, this );
        m_ParameterList.Add( POLL__Parameter__, POLL );
        
        POLLINTERVAL = new UShortParameter( POLLINTERVAL__Parameter__, this );
        m_ParameterList.Add( POLLINTERVAL__Parameter__, POLLINTERVAL );
        
        
        // Each WaitFunction pairs a wait with its callback method. All of them must exist before
        // FunctionMain or any event calls CreateWait with them.
        __SPLS_TMPVAR__WAITLABEL_69___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_69___CallbackFn );
        __SPLS_TMPVAR__WAITLABEL_70___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_70___CallbackFn );
        __SPLS_TMPVAR__WAITLABEL_71___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_71___CallbackFn );
        __SPLS_TMPVAR__WAITLABEL_72___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_72___CallbackFn );
        __SPLS_TMPVAR__WAITLABEL_73___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_73___CallbackFn );
        __SPLS_TMPVAR__WAITLABEL_74___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_74___CallbackFn );
        __SPLS_TMPVAR__WAITLABEL_75___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_75___CallbackFn );
        __SPLS_TMPVAR__WAITLABEL_76___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_76___CallbackFn );
        __SPLS_TMPVAR__WAITLABEL_77___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_77___CallbackFn );
        __SPLS_TMPVAR__WAITLABEL_78___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_78___CallbackFn );
        __SPLS_TMPVAR__WAITLABEL_79___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_79___CallbackFn );
        __SPLS_TMPVAR__WAITLABEL_80___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_80___CallbackFn );
        __SPLS_TMPVAR__WAITLABEL_81___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_81___CallbackFn );
        __SPLS_TMPVAR__WAITLABEL_82___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_82___CallbackFn );
        __SPLS_TMPVAR__WAITLABEL_83___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_83___CallbackFn );
        
        // Handlers are attached last, once every object they touch has been created.
        RX.OnSerialChange.Add( new InputChangeHandlerWrapper( RX_OnChange_0, false ) );
        SYNC.OnDigitalPush.Add( new InputChangeHandlerWrapper( SYNC_OnPush_1, false ) );
        TCP_STATUS.OnAnalogChange.Add( new InputChangeHandlerWrapper( TCP_STATUS_OnChange_2, false ) );
        // All fifty list inputs share one handler, which tells them apart with
        // GetLastModifiedArrayIndex. The four NDILINKFB inputs below share one handler in the same
        // way.
        for( uint i = 0; i < 50; i++ )
            LISTITEM[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( LISTITEM_OnPush_3, false ) );
            
        for( uint i = 0; i < 4; i++ )
            NDILINKFB[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( NDILINKFB_OnPush_4, false ) );
            
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
    }
    
    public override void LogosSimplSharpInitialize()
    {
        
        
    }
    
    /// <summary>
    /// Passes the instance name, reference ID and string encoding straight to the SplusObject base;
    /// all further setup happens in LogosSplusInitialize.
    /// </summary>
    public UserModuleClass_GALDELIO ( string InstanceName, string ReferenceID, Crestron.Logos.SplusObjects.CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    
    /// <summary>
    /// Returns 1 for null and 0 otherwise, the integer form that the module's conditions test.
    /// </summary>
    public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }
    
    /// <summary>
    /// Declares no fields, so the module keeps no values in this structure.
    /// </summary>
    [SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
    
        public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
        
        
    }
    
    /// <summary>
    /// Wraps CEvent so that each call returning bool returns 1 or 0 instead.
    /// </summary>
    public class __CEvent__ : CEvent
    {
        public __CEvent__() : base() {}
        public void Close() { base.Close(); }
        
        public int Reset() { return base.Reset() ? 1 : 0; }
        
        public int Set() { return base.Set() ? 1 : 0; }
        
        /// <summary>
        /// Returns 1 if the event is signalled within timeOutInMs milliseconds, and 0 if the wait
        /// times out.
        /// </summary>
        public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
    }
    
    /// <summary>
    /// Wraps CMutex the same way, turning the bool from WaitForMutex into 1 or 0.
    /// </summary>
    public class __CMutex__ : CMutex
    {
        public __CMutex__() : base() {}
        public void Close() { base.Close(); }
        
        public void ReleaseMutex() { base.ReleaseMutex(); }
        
        public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
    }
}
}
