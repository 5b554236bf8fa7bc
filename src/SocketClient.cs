/*
 * Wraps one TCP client socket using the .NET asynchronous Begin/End calls. Connect picks the
 * address and family, replaces the socket and begins connecting. connectCallback reports the
 * result to the connect listener and, on success, starts a receive loop that hands each read to
 * the receive listener and posts the next one, until zero bytes or a socket error on the current
 * socket calls Close. SendBuff blocks the caller for up to 5 s per send. The listeners are single
 * delegates that the setters replace, and they may run on a thread other than the caller's.
 */
using MsgPack;
using System;
using System.Net.Sockets;
using System.Net;
using System.Text.RegularExpressions;
using System.IO;
using UnityEngine;

public class SocketClient
{
    public delegate void ConnectEvent(bool isConnect);
    public delegate void RecvEvent(byte[] bytes, int length);
    public delegate void DisconnectEvent();
    public delegate void ErrorEvent();
    public delegate void SendEvent();

    private ConnectEvent mConnectEvent = null;
    private DisconnectEvent mDisconnectEvent = null;
    private RecvEvent mRecvEvent = null;

    /// <summary>
    /// serverType appears only in Close's log lines.
    /// </summary>
    public int serverType;

    Socket clientSocket = null;

    public class SocketPacket
    {
        public Socket thisSocket = null;
        /// <summary>
        /// WaitForData creates a new 2 MiB packet for every read, so the array handed to the
        /// receive listener is not overwritten by later reads.
        /// </summary>
        public byte[] dataBuffer = new byte[1024 * 1024 * 2];
    }

    public SocketClient()
    {
    }

    public void setDisconnectListener(DisconnectEvent closeHandler)
    {
        mDisconnectEvent = closeHandler;
    }

    public void setConnectListener(ConnectEvent connectHandler)
    {
        mConnectEvent = connectHandler;
    }

    public void setRecvListener(RecvEvent socketDataHandler)
    {
        mRecvEvent = socketDataHandler;
    }

    /// <summary>
    /// conback replaces any earlier connect listener, so only the latest caller learns the result.
    /// Exceptions here are logged and reach conback as a failed connect.
    /// </summary>
    public void Connect(string ip, int port, ConnectEvent conback)
    {
        Debugs.Log("=========socket connect==============");
        setConnectListener(conback);
        try
        {
            string serverIp = ip;
            AddressFamily ipType;

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // On iPhone the address and family come from CompatibilityIP; elsewhere IPv4 is
                // assumed.
                CompatibilityIP.GetIpType(ip, port.ToString(), out serverIp, out ipType);
            }
            else
            {
                ipType = AddressFamily.InterNetwork;
                if (isExists(ip))
                {
                    serverIp = Dns.GetHostAddresses(ip)[0].ToString();
                }
            }
            Debugs.Log("\n serverIp:" + serverIp + " port:" + port + " ipType:" + ipType);
            // The old socket is replaced before it is closed, so its pending receive fails as a replaced socket.
            Socket oldSocket = clientSocket;
            clientSocket = new Socket(ipType, SocketType.Stream, ProtocolType.Tcp);
            if (oldSocket != null)
                oldSocket.Close();
            IPEndPoint ipend_point = new IPEndPoint(IPAddress.Parse(serverIp), port);
            // The new socket is passed as state so that the callback inspects the socket this call
            // started.
            clientSocket.BeginConnect(ipend_point, new AsyncCallback(connectCallback), clientSocket);
        }
        catch (SocketException ex) { Debugs.Log("socket error:" + ex.Message); if (conback != null) conback(false); }
        catch (ObjectDisposedException ex) { Debugs.Log("socket error:" + ex.Message); if (conback != null) conback(false); }
        catch (Exception ex) { Debugs.Log("socket error:" + ex.Message); if (conback != null) conback(false); }
    }//end of method Connect

    public bool isExists(string str)
    {
        return Regex.Matches(str, @"[a-zA-Z]").Count > 0;
    }//end of method

    private void connectCallback(IAsyncResult iar)
    {
        // The listener hears the result before EndConnect runs; on failure the method returns
        // without calling EndConnect and without starting reads.
        Socket client = (Socket)iar.AsyncState;
        if (client.Connected == true)
        {
            if (mConnectEvent != null)
            {
                mConnectEvent(true);
            }
        }
        else
        {
            if (mConnectEvent != null)
            {
                mConnectEvent(false);
            }
        }

        Debugs.Log(string.Format("connectCallback {0}", client.Connected));
        if (client.Connected == false)
            return;

        client.EndConnect(iar);

        // This starts the receive loop, which continues through OnDataReceived.
        WaitForData();
    }//end of connectCallBack

    public void WaitForData()
    {
        try
        {
            SocketPacket socketPacket = new SocketPacket();
            socketPacket.thisSocket = clientSocket;

            // If BeginReceive throws, the error is only logged: no further reads are posted and no
            // disconnect is raised.
            clientSocket.BeginReceive(socketPacket.dataBuffer, 0, socketPacket.dataBuffer.Length, SocketFlags.None, new AsyncCallback(OnDataReceived), socketPacket);
        }
        catch (SocketException ex)
        {
            Debugs.LogError("WaitForData SocketException: " + ex.Message);
        }
        catch (Exception ex)
        {
            Debugs.LogError("WaitForData Exception: " + ex);
        }
    }//end of WaitForData

    private void OnDataReceived(IAsyncResult asyn)
    {
        try
        {
            SocketPacket socketPacket = (SocketPacket)asyn.AsyncState;
            // EndReceive returns the byte count, and 0 means the peer closed the connection.
            int iRx = socketPacket.thisSocket.EndReceive(asyn);


            // Only the first iRx bytes are valid. One read can hold part of a message or several
            // messages, since no framing is done here.
            if (mRecvEvent != null && iRx > 0)
            {
                mRecvEvent(socketPacket.dataBuffer, iRx);
            }

            // A zero-length read closes the socket and raises the disconnect listener; otherwise
            // the next read is posted.
            if (iRx <= 0)
            {
                Debugs.Log("OnDataReceived len <= 0");
                
                Close();
            }
            else
            {
                WaitForData();
            }
        }
        catch (SocketException ex)
        {
            Debugs.LogError("OnDataReceived SocketException: " + ex.Message);
            // A reset of this socket is a disconnect; a socket already closed or replaced is not.
            if (((SocketPacket)asyn.AsyncState).thisSocket == clientSocket)
            {
                Close();
            }
        }
        catch (Exception ex)
        {
            // Other exceptions, including any thrown by the receive listener, are only logged and
            // end the receive loop without a disconnect.
            Debugs.Log("OnDataReceived Exception: " + ex);
        }
    }

    public bool isConnected()
    {
        // Socket.Connected reflects the last completed operation, not a live check of the link.
        if (clientSocket != null && clientSocket.Connected == true)
            return true;
        else
            return false;
    }

    public void SendBuff(byte[] send_buffer, int length)
    {
        if (clientSocket == null)
            return;

        // Lengths over 4000 are only logged; the buffer is still sent.
        if (length > 4000)
        {
            Debugs.LogError("SendBuff>4000 " + send_buffer.Length + " = " + length);
        }

        try
        {
            IAsyncResult sendResult = clientSocket.BeginSend(send_buffer, 0, length, SocketFlags.None, new AsyncCallback(sendCallback), clientSocket);

            // This blocks the calling thread for up to 5000 ms. A timeout closes the socket, which
            // raises the disconnect listener.
            bool success = sendResult.AsyncWaitHandle.WaitOne(5000, true);
            if (!success)
            {
                Close();
                Debugs.LogError("SendBuff Time Out !");
            }
            else if (((Socket)sendResult.AsyncState).EndSend(sendResult) < length)
            {
                Debugs.LogError("SendBuff partial send");
            }
        }
        catch (Exception se)
        {
            // Exceptions, including those from EndSend, are logged and leave the socket open.
            Debugs.LogError("SendBuff error：" + se.ToString());
        }
    }//end of send

    /// <summary>
    /// Completion is collected synchronously in SendBuff after the wait, so this callback does
    /// nothing.
    /// </summary>
    private void sendCallback(IAsyncResult asyncSend)
    {

    }//end of sendCallback

    public void Close()
    {
        Debugs.Log("socket close: " + serverType);
        
        // The listener is raised on every call, even when no socket exists, so repeated Close
        // calls notify again.
        if (mDisconnectEvent != null)
        {
            mDisconnectEvent();
        }

        if (clientSocket != null)
        {
            try
            {
                // Shutdown is attempted only while Connected, and its failure is logged so that
                // Close still runs.
                if (clientSocket.Connected)
                {
                    clientSocket.Shutdown(SocketShutdown.Both);
                }
            }
            catch (Exception ex)
            {
                Debugs.Log("Shutdown E:" + ex);
            }
            clientSocket.Close();

            // After this, SendBuff returns at once and isConnected is false until the next
            // Connect.
            clientSocket = null;
        }

        Debugs.Log("socket close over: " + serverType);
    }
}//end of class
