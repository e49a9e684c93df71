/*
 * Runs one TCP client session that connects while a digital input is held, forwards serial input
 * to the socket and splits replies into delimited messages on a serial output. Socket events
 * append incoming bytes to a shared text buffer, and a READY flag lets only one parse pass run at
 * a time. A parse pass answers a configured username or password prompt, or emits one delimited
 * message and then schedules itself again after a short wait, so queued messages leave one per
 * wait. Any bytes that arrive while a pass is pending stay in the buffer for that pass to find.
 */
using System;
using System.Collections.Generic;
using Crestron.Logos.SplusObjects;
using Crestron.Logos.SplusLibrary;
using Crestron.SimplSharp;

namespace UserModule_MISAZA
{
    /// <summary>
    /// Module state lives in instance fields, and the socket handlers, input handlers and wait
    /// callback all read and write the same TEMP buffer and READY flag.
    /// </summary>
    public class UserModuleClass_MISAZA : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        
        /// <summary>
        /// Empties the whole receive buffer, not just the matched prompt, so any bytes that
        /// followed a prompt in the same buffer are discarded.
        /// </summary>
        private void CLEAR (SplusExecutionContext __context__) 
            { 
            
            __context__.SourceCodeLine = 35;
            Functions.ClearBuffer ( TEMP ) ; 
            
            } 
            
        /// <summary>
        /// Checks the buffer in a fixed order: username prompt, then password prompt, then
        /// delimiter. If both prompts are present at once, only the username is sent, because the
        /// buffer is cleared before the password check could run. Every path that does not emit a
        /// message sets READY back to 1, so the next receive can start a new pass.
        /// </summary>
        private void PARSE (SplusExecutionContext __context__) 
            { 
            
            __context__.SourceCodeLine = 39;
            // Prompt matching only happens when USE_CREDENTIALS equals exactly 1. Find returns a
            // nonzero position on a match, which TestForTrue treats as true.
            if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue  ( ( Functions.BoolToInt (USE_CREDENTIALS  .Value == 1) ) ) && Functions.TestForTrue  ( ( Functions.Find( USERNAME_CALL , TEMP ))  ) ) ) ) ) 
                {
                __context__.SourceCodeLine = 39;
                CLEAR ( __context__ ) ; 
                __context__.SourceCodeLine = 39;
                // READY is restored before sending, so the server's reply to the username starts a
                // fresh parse pass from the receive handler.
                READY = (ushort) ( 1 ) ; 
                __context__.SourceCodeLine = 39;
                Functions.SocketSend ( CLIENT , USERNAME ) ; 
                }
            
            else 
                {
                __context__.SourceCodeLine = 40;
                // Reached only when the username prompt is absent or credentials are off. It works
                // the same way as the username branch but sends PASSWORD.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( Functions.TestForTrue  ( ( Functions.BoolToInt (USE_CREDENTIALS  .Value == 1) ) ) && Functions.TestForTrue  ( ( Functions.Find( PASSWORD_CALL , TEMP ))  ) ) ) ) ) 
                    {
                    __context__.SourceCodeLine = 40;
                    CLEAR ( __context__ ) ; 
                    __context__.SourceCodeLine = 40;
                    READY = (ushort) ( 1 ) ; 
                    __context__.SourceCodeLine = 40;
                    Functions.SocketSend ( CLIENT , PASSWORD ) ; 
                    }
                
                else 
                    {
                    __context__.SourceCodeLine = 41;
                    // The delimiter is searched for even when credentials are off, so with
                    // USE_CREDENTIALS at 0 every pass comes straight here.
                    if ( Functions.TestForTrue  ( ( Functions.Find( DELIMITER , TEMP ))  ) ) 
                        {
                        __context__.SourceCodeLine = 41;
                        // Remove cuts everything from the start of TEMP up to and including the
                        // first delimiter and returns it, so RX carries the delimiter too. For
                        // example, with delimiter "\r\n" and TEMP "OK\r\nVAL\r\n", RX gets
                        // "OK\r\n" and TEMP keeps "VAL\r\n".
                        RX  .UpdateValue ( Functions.Remove ( DELIMITER , TEMP )  ) ; 
                        __context__.SourceCodeLine = 41;
                        // READY stays 0 here, so new receives only append while the wait is
                        // pending. After 5 hundredths of a second the callback parses again and
                        // emits "VAL\r\n" in the example. A third pass then finds no delimiter and
                        // resets READY.
                        CreateWait ( "__SPLS_TMPVAR__WAITLABEL_0__" , 5 , __SPLS_TMPVAR__WAITLABEL_0___Callback ) ; 
                        }
                    
                    else 
                        {
                        __context__.SourceCodeLine = 42;
                        // A partial message with no delimiter yet stays in TEMP. It is parsed only
                        // when the next receive event arrives, because no wait is scheduled on
                        // this path.
                        READY = (ushort) ( 1 ) ; 
                        }
                    
                    }
                
                }
            
            
            }
            
        /// <summary>
        /// Opens the connection on the rising edge of CONNECT. The socket outcome is reported later
        /// through the status handler, not here.
        /// </summary>
        object CONNECT_OnPush_0 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 45;
                // PORT is narrowed to ushort, and the final argument of 1 asks the client to
                // reconnect on its own after a drop.
                Functions.SocketConnectClient ( CLIENT , ADDRESS , (ushort) ( PORT  .Value ) , (ushort) ( 1 ) ) ; 
                
            
            
            
                }
                
                catch (System.Exception ObjectCatchHandlerException) {
                    ObjectCatchHandler(ObjectCatchHandlerException);
                    }
            finally {
                ObjectFinallyHandler(__SignalEventArg__);
                }
                return this;
                
            }
            
        /// <summary>
        /// Closes the socket when CONNECT is released, so the connection only exists while the
        /// input is held high.
        /// </summary>
        object CONNECT_OnRelease_1 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 46;
                Functions.SocketDisconnectClient ( CLIENT ) ; 
                
            
            
            
                }
                
                catch (System.Exception ObjectCatchHandlerException) {
                    ObjectCatchHandler(ObjectCatchHandlerException);
                    }
            finally {
                ObjectFinallyHandler(__SignalEventArg__);
                }
                return this;
                
            }
            
        /// <summary>
        /// Forwards each new TX value as-is. The value is sent only when the socket reports status
        /// 2, and input that changes while disconnected is dropped, not queued.
        /// </summary>
        object TX_OnChange_2 ( Object __EventInfo__ )
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                
                __context__.SourceCodeLine = 48;
                // Uses the STATUS output that the status handler last wrote, not a fresh query of
                // the socket.
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( STATUS  .Value == 2 ) )  ) ) 
                    {
                    __context__.SourceCodeLine = 48;
                    Functions.SocketSend ( CLIENT , TX ) ; 
                    }
                
            
            
            
                }
                
                catch (System.Exception ObjectCatchHandlerException) {
                    ObjectCatchHandler(ObjectCatchHandlerException);
                    }
            finally {
                ObjectFinallyHandler(__SignalEventArg__);
                }
                return this;
                
            }
            
        /// <summary>
        /// Collects socket data into TEMP and starts a parse pass only if none is running.
        /// </summary>
        object CLIENT_OnSocketReceive_3 ( Object __Info__ )
        
            { 
            SocketEventInfo __SocketInfo__ = (SocketEventInfo)__Info__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SocketInfo__);
                
                __context__.SourceCodeLine = 52;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( (Functions.Length( CLIENT .SocketRxBuf ) > 0) ) )  ) ) 
                    { 
                    __context__.SourceCodeLine = 55;
                    // Appends rather than replaces, so a message split across several receive
                    // events is rebuilt in TEMP before the delimiter is found.
                    TEMP  .UpdateValue ( TEMP + CLIENT.SocketRxBuf  ) ; 
                    __context__.SourceCodeLine = 55;
                    // Clearing the socket buffer after copying keeps the same bytes from being
                    // appended to TEMP a second time on a later event.
                    Functions.ClearBuffer ( CLIENT . SocketRxBuf ) ; 
                    __context__.SourceCodeLine = 56;
                    // READY is cleared before PARSE so that a receive event arriving during a
                    // pending wait only appends data and cannot start a second, overlapping pass.
                    if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( READY == 1 ) )  ) ) 
                        {
                        __context__.SourceCodeLine = 56;
                        READY = (ushort) ( 0 ) ; 
                        __context__.SourceCodeLine = 56;
                        PARSE ( __context__ ) ; 
                        }
                    
                    }
                
            
            
            
                }
                
                catch (System.Exception ObjectCatchHandlerException) {
                    ObjectCatchHandler(ObjectCatchHandlerException);
                    }
            finally {
                ObjectFinallyHandler(__SocketInfo__);
                }
                return this;
                
            }
            
        /// <summary>
        /// Mirrors the socket status number on STATUS and turns it into a single connected flag.
        /// </summary>
        object CLIENT_OnSocketStatus_4 ( Object __Info__ )
        
            { 
            SocketEventInfo __SocketInfo__ = (SocketEventInfo)__Info__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SocketInfo__);
                
                __context__.SourceCodeLine = 60;
                // CONNECTED_FB is 1 only for status 2, and every other status value drives it to
                // 0.
                STATUS . Value = (ushort) ( __SocketInfo__.SocketStatus ) ; 
                __context__.SourceCodeLine = 60;
                if ( Functions.TestForTrue  ( ( Functions.BoolToInt ( STATUS  .Value == 2 ) )  ) ) 
                    {
                    __context__.SourceCodeLine = 60;
                    CONNECTED_FB . Value = (ushort) ( 1 ) ; 
                    }
                
                else 
                    {
                    __context__.SourceCodeLine = 60;
                    CONNECTED_FB . Value = (ushort) ( 0 ) ; 
                    }
                
            
            
            
                }
                
                catch (System.Exception ObjectCatchHandlerException) {
                    ObjectCatchHandler(ObjectCatchHandlerException);
                    }
            finally {
                ObjectFinallyHandler(__SocketInfo__);
                }
                return this;
                
            }
            
        /// <summary>
        /// Runs once at module start.
        /// </summary>
        public override object FunctionMain (  object __obj__ ) 
            { 
            try
            {
                SplusExecutionContext __context__ = SplusFunctionMainStartCode();
                
                __context__.SourceCodeLine = 62;
                // READY starts at 0 in its field declaration, so without this line no receive
                // event would ever begin parsing.
                READY = (ushort) ( 1 ) ; 
                
                
            }
            catch(Exception e) { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
            return __obj__;
            }
        
        /// <summary>
        /// Builds every signal, parameter, buffer and socket object and registers each one under
        /// its join key before hooking up the event handlers.
        /// </summary>
        public override void LogosSplusInitialize()
        {
            SocketInfo __socketinfo__ = new SocketInfo( 1, this );
            InitialParametersClass.ResolveHostName = __socketinfo__.ResolveHostName;
            _SplusNVRAM = new SplusNVRAM( this );
            
            // TEMP holds up to 10000 ASCII characters of received but unparsed data, shared by the
            // receive handler and PARSE.
            TEMP  = new CrestronString( CrestronStringEncoding.eEncodingASCII, 10000, this );
            CLIENT = new SplusTcpClient ( 10000, this );
            
            CONNECT = new Crestron.Logos.SplusObjects.DigitalInput( CONNECT__DigitalInput__, this );
            m_DigitalInputList.Add( CONNECT__DigitalInput__, CONNECT );
            
            CONNECTED_FB = new Crestron.Logos.SplusObjects.DigitalOutput( CONNECTED_FB__DigitalOutput__, this );
            m_DigitalOutputList.Add( CONNECTED_FB__DigitalOutput__, CONNECTED_FB );
            
            STATUS = new Crestron.Logos.SplusObjects.AnalogOutput( STATUS__AnalogSerialOutput__, this );
            m_AnalogOutputList.Add( STATUS__AnalogSerialOutput__, STATUS );
            
            // Each TX value can be at most 1000 characters.
            TX = new StringInput( TX__AnalogSerialInput__, 1000, this );
            m_StringInputList.Add( TX__AnalogSerialInput__, TX );
            
            RX = new Crestron.Logos.SplusObjects.StringOutput( RX__AnalogSerialOutput__, this );
            m_StringOutputList.Add( RX__AnalogSerialOutput__, RX );
            
            PORT = new Crestron.Logos.SplusObjects.UShortParameter( PORT__Parameter__, this );
            m_ParameterList.Add( PORT__Parameter__, PORT );
            
            USE_CREDENTIALS = new Crestron.Logos.SplusObjects.UShortParameter( USE_CREDENTIALS__Parameter__, this );
            m_ParameterList.Add( USE_CREDENTIALS__Parameter__, USE_CREDENTIALS );
            
            ADDRESS = new Crestron.Logos.SplusObjects.StringParameter( ADDRESS__Parameter__, this );
            m_ParameterList.Add( ADDRESS__Parameter__, ADDRESS );
            
            USERNAME_CALL = new Crestron.Logos.SplusObjects.StringParameter( USERNAME_CALL__Parameter__, this );
            m_ParameterList.Add( USERNAME_CALL__Parameter__, USERNAME_CALL );
            
            USERNAME = new Crestron.Logos.SplusObjects.StringParameter( USERNAME__Parameter__, this );
            m_ParameterList.Add( USERNAME__Parameter__, USERNAME );
            
            PASSWORD_CALL = new Crestron.Logos.SplusObjects.StringParameter( PASSWORD_CALL__Parameter__, this );
            m_ParameterList.Add( PASSWORD_CALL__Parameter__, PASSWORD_CALL );
            
            PASSWORD = new Crestron.Logos.SplusObjects.StringParameter( PASSWORD__Parameter__, this );
            m_ParameterList.Add( PASSWORD__Parameter__, PASSWORD );
            
            DELIMITER = new Crestron.Logos.SplusObjects.StringParameter( DELIMITER__Parameter__, this );
            m_ParameterList.Add( DELIMITER__Parameter__, DELIMITER );
            
            // The delegate is created once and reused by every CreateWait call in PARSE.
            __SPLS_TMPVAR__WAITLABEL_0___Callback = new WaitFunction( __SPLS_TMPVAR__WAITLABEL_0___CallbackFn );
            
            // The handlers are attached only after all the objects they use have been created.
            CONNECT.OnDigitalPush.Add( new InputChangeHandlerWrapper( CONNECT_OnPush_0, false ) );
            CONNECT.OnDigitalRelease.Add( new InputChangeHandlerWrapper( CONNECT_OnRelease_1, false ) );
            TX.OnSerialChange.Add( new InputChangeHandlerWrapper( TX_OnChange_2, false ) );
            CLIENT.OnSocketReceive.Add( new SocketHandlerWrapper( CLIENT_OnSocketReceive_3, false ) );
            CLIENT.OnSocketStatus.Add( new SocketHandlerWrapper( CLIENT_OnSocketStatus_4, false ) );
            
            _SplusNVRAM.PopulateCustomAttributeList( true );
            
            NVRAM = _SplusNVRAM;
            
        }
        
        public override void LogosSimplSharpInitialize()
        {
            
            
        }
        
        public UserModuleClass_MISAZA ( string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ){}
        
        /// <summary>
        /// Returns 1 for a null reference and 0 otherwise, as an integer rather than a bool.
        /// </summary>
        public int IsNull ( object obj )
        {
            return (obj == null) ? 1 : 0;
        }
        
        
        private DigitalInput CONNECT;
        private StringInput TX;
        private DigitalOutput CONNECTED_FB;
        private AnalogOutput STATUS;
        private StringOutput RX;
        /// <summary>
        /// Acts as the parse gate. A value of 1 means the next receive may start a pass, and 0
        /// means a pass or its scheduled wait is still in progress.
        /// </summary>
        ushort READY = 0;
        private CrestronString TEMP;
        private SplusTcpClient CLIENT;
        private StringParameter DELIMITER;
        private StringParameter PASSWORD;
        private StringParameter PASSWORD_CALL;
        private StringParameter USERNAME;
        private StringParameter USERNAME_CALL;
        private UShortParameter USE_CREDENTIALS;
        private StringParameter ADDRESS;
        private UShortParameter PORT;
        private WaitFunction __SPLS_TMPVAR__WAITLABEL_0___Callback;
        
        /// <summary>
        /// Join keys are indexed separately per signal kind, so CONNECT and TX can both use 0
        /// without clashing.
        /// </summary>
        private const uint CONNECT__DigitalInput__ = 0;
        private const uint TX__AnalogSerialInput__ = 0;
        private const uint CONNECTED_FB__DigitalOutput__ = 0;
        private const uint STATUS__AnalogSerialOutput__ = 0;
        private const uint RX__AnalogSerialOutput__ = 1;
        /// <summary>
        /// Parameter keys form their own list, starting at 10 and running in order up to DELIMITER
        /// at 17.
        /// </summary>
        private const uint PORT__Parameter__ = 10;
        private const uint ADDRESS__Parameter__ = 11;
        private const uint USE_CREDENTIALS__Parameter__ = 12;
        private const uint USERNAME_CALL__Parameter__ = 13;
        private const uint USERNAME__Parameter__ = 14;
        private const uint PASSWORD_CALL__Parameter__ = 15;
        private const uint PASSWORD__Parameter__ = 16;
        private const uint DELIMITER__Parameter__ = 17;
        
        /// <summary>
        /// The NVRAM structure has no members, so nothing in this module is kept in nonvolatile
        /// memory.
        /// </summary>
        [SplusStructAttribute(-1, true, false)]
        public class SplusNVRAM : SplusStructureBase
        {
        
            public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
            
            
        }
        
        SplusNVRAM _SplusNVRAM = null;
        
        /// <summary>
        /// Wraps the base event so that the bool results from Reset, Set and Wait come back as 1 or
        /// 0.
        /// </summary>
        public class __CEvent__ : CEvent
        {
            public __CEvent__() : base() {}
            public void Close() { base.Close(); }
            public int Reset() { return base.Reset() ? 1 : 0; }
            public int Set() { return base.Set() ? 1 : 0; }
            public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
        }
            /// <summary>
            /// Wraps the base mutex the same way, returning WaitForMutex as 1 or 0.
            /// </summary>
            public class __CMutex__ : CMutex
        {
            public __CMutex__() : base() {}
            public void Close() { base.Close(); }
            public void ReleaseMutex() { base.ReleaseMutex(); }
            public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
        }
        
        /// <summary>
        /// Runs when the post-message wait expires and starts the next parse pass on whatever TEMP
        /// now holds, including data appended during the wait.
        /// </summary>
        public void __SPLS_TMPVAR__WAITLABEL_0___CallbackFn( object stateInfo )
        {
        
        
            try 
            {
                Wait __LocalWait__ = (Wait)stateInfo;
                SplusExecutionContext __context__ = SplusThreadStartCode(__LocalWait__);
                // The finished wait is removed from the module's wait list before PARSE runs, so
                // PARSE can schedule the same wait label again.
                __LocalWait__.RemoveFromList();
                
                __context__.SourceCodeLine = 41;
                PARSE (  __context__  ) ; 
                
                
                
            }
            catch(Exception e)  { ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler(); }
        }
    
        
    }
}
