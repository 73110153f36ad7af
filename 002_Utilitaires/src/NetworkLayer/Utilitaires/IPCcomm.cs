/*
 * Listens on a named pipe that allows one server instance. Each client connection carries one
 * UTF-8 message, which ends when the client closes its side. The cycle is: wait for a connection,
 * read to the end, raise ReceivedMsg on a new thread, disconnect, then wait again. SendMsg is the
 * matching client. Dispose clears _Pipe before closing it, so the callbacks that fail during
 * shutdown stay silent.
 */
using System;
using logger;
using System.IO.Pipes;
using System.Text;
using System.Threading;
namespace NetworkLayer.Utilitaires {
   /// <summary>
   /// Permet l'établissement d'une communication inter-process (seconde instance/première)
   /// </summary>
   public class IPCcomm : IDisposable {
      public delegate void ReceivedMsgEventHandler( IPCcomm source, ReceivedMsgArgs args );

      /// <summary>
      /// Carries the decoded text of one message.
      /// </summary>
      public class ReceivedMsgArgs {
         public readonly string Message;

         internal ReceivedMsgArgs(string msg) {
            this.Message=msg;
         }

         public override string ToString() {
            return Message; 
         }
      }
      
      /// <summary>
      /// Raised on a separate thread for each message, so handlers must synchronise any shared
      /// state.
      /// </summary>
      public event ReceivedMsgEventHandler ReceivedMsg;

      private ULog _Logs;
      /// <summary>
      /// Set to null by Dispose; callbacks check it to tell shutdown apart from real errors.
      /// </summary>
      private NamedPipeServerStream _Pipe;
      private System.Text.StringBuilder _CurrentMsg=new StringBuilder();

      /// <summary>
      /// Starts listening at once; disposing the instance stops it.
      /// </summary>
      public IPCcomm( ULog logs, String name ) {
         this._Logs=logs;
         this._Pipe=new NamedPipeServerStream(name,PipeDirection.In,1,PipeTransmissionMode.Byte,PipeOptions.Asynchronous);
         this._WaitForConnection();
      }

      /// <summary>
      /// The first read is asynchronous, and the rest are synchronous until Read returns 0, which
      /// happens when the client closes.
      /// </summary>
      private void _ReadMsg() {
         NamedPipeServerStream pipe=this._Pipe;
         if (pipe==null) return;

         byte[] recvBuffer=new byte[1024];
         try {
            pipe.BeginRead( recvBuffer, 0, recvBuffer.Length, delegate( IAsyncResult objState ) {
               try {
                  int readLen = pipe.EndRead(objState);
                  // A client that connects and closes without writing raises no event.
                  if (readLen>0) {
                     System.IO.MemoryStream msg=new System.IO.MemoryStream();
                     do msg.Write( recvBuffer, 0, readLen ); while ((readLen=pipe.Read( recvBuffer, 0, recvBuffer.Length ))>0);
                     ReceivedMsgArgs msgArgs= new ReceivedMsgArgs(Encoding.UTF8.GetString( msg.ToArray() ));
                     if (this.ReceivedMsg != null)  {
                        // The handler runs on its own thread so a slow handler does not hold up
                        // the next connection; its exceptions are logged.
                        new Thread( () => {
                           try {
                              this.ReceivedMsg( this, msgArgs );
                           } catch ( Exception err ) {
                              this._Logs.Error( err );
                           }
                        } ).Start();
                     }
                  }
                  // Disconnecting frees the single instance for the next client before waiting
                  // resumes.
                  pipe.Disconnect();
                  this._WaitForConnection();
               } catch ( Exception err ) {
                  if ( this._Pipe!=null ) this._Logs.Warning( err ); 
               }
            }, null );

         } catch ( Exception err ) {
            if ( this._Pipe!=null ) this._Logs.Warning( err ); 
         }
      }

      /// <summary>
      /// Arms an asynchronous wait; the callback reads the message, which in turn arms the next
      /// wait.
      /// </summary>
      private void _WaitForConnection() {
         NamedPipeServerStream pipe=this._Pipe;
         if (pipe!=null) {
            try {
               pipe.BeginWaitForConnection( delegate( IAsyncResult stateObj ) {
                  try {
                     pipe.EndWaitForConnection( stateObj );
                     this._ReadMsg();
                  } catch ( Exception err ) {
                     if ( this._Pipe!=null ) this._Logs.Warning( err ); 
                  }
               }, null ); 

            } catch ( Exception err ) {
               // If the wait cannot even be started, the listener logs the error and shuts itself
               // down.
               if ( this._Pipe!=null ) {
                  this._Logs.Warning( err ); 
                  this.Dispose();
               }
            }
         }
      }

      /// <summary>
      /// Connects on the local machine, waiting up to 10 seconds. Disposing the client closes the
      /// pipe, which marks the end of the message for the server.
      /// </summary>
      public static void SendMsg( string pipeName, string msg ) {
         using ( NamedPipeClientStream pipeClientStream=new NamedPipeClientStream( ".", pipeName, PipeDirection.Out ) ) {
            pipeClientStream.Connect( 10000 );
            byte[] bytes=Encoding.UTF8.GetBytes( msg );
            pipeClientStream.Write( bytes, 0, bytes.Length );
         }
      }



      /// <summary>
      /// Can be called more than once; errors raised while closing are ignored.
      /// </summary>
      public void Dispose() {
         NamedPipeServerStream pipe=this._Pipe;
         this._Pipe=null;
         if (pipe!=null) {
            try {
               pipe.Close();
            } catch {}
         }
      }


   }
}
