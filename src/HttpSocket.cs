/*
 * Downloads text and files over HTTP through a lazily created shared instance holding two clients:
 * a 20-second one for asynchronous file downloads and a 6-second one for synchronous text
 * downloads. DownloadString fetches raw bytes, tries once more if the first attempt throws, and
 * decodes them as UTF-8. DownLoadFile first creates the target folder, then starts the transfer
 * and keeps the caller's callback. When the transfer completes, DownloadFileCompleted runs that
 * callback on success and then Dispose cancels and disposes both clients. MyWebClient gives every
 * request a timeout, no keep-alive and no caching.
 */
using UnityEngine;


using System.IO;

using System.Net;

using System;

using System.Text;

using System.ComponentModel;

public class HttpSocket
{


    private WebClient _webClient;
    private WebClient _sClient;

    public static HttpSocket Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new HttpSocket();
            }
            return _instance;
        }
    }


    private static HttpSocket _instance = null;

    private Action overDown;


    //定义一个完成下载委托类型
    private delegate void DownOver();

    public HttpSocket()
    {

        // Timeouts are in milliseconds, so the file client waits up to 20 seconds per connect or
        // read and the string client up to 6 seconds.
        _webClient = new MyWebClient(20000);
        _sClient = new MyWebClient(6000);
        _webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadProgressChanged);
        _webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadFileCompleted);

    }

    /// <summary>

    /// 下载文本文件

    /// </summary>

    /// <param name="netpath"></param>

    /// <returns></returns>

    public string DownloadString(string netpath)
    {
        GC.Collect();

        byte[] data=null;
            try
            {
                data = _sClient.DownloadData(netpath);
            }

            catch (Exception e)
            {
                Debug.Log("DownloadData 异常:" + e);
                // After a first failure the download is tried exactly once more; if that attempt
                // also throws, null is returned instead of an exception.
                try
                {
                    data = _sClient.DownloadData(netpath);
                }
                catch (Exception)
                {
                }
                _sClient.Dispose();
                return data == null ? null : Encoding.UTF8.GetString(data);

            }


        _sClient.Dispose();

        return Encoding.UTF8.GetString(data);

    }

    /// <summary>

    /// 下载文件

    /// </summary>

    public void DownLoadFile(string netpath, string localpath,Action over)
    {
        
        GC.Collect();
        ////本地文件夹不存在，则创建文件夹

        if (!Directory.Exists(GetDirectoryName(localpath)))
        {
            Directory.CreateDirectory(GetDirectoryName(localpath));
        }

        try
        {

            // The remote path travels as the user token. The callback is only stored here and is
            // invoked by DownloadFileCompleted; a second call before completion replaces it.
            _webClient.DownloadFileAsync(new Uri(netpath), localpath,netpath);
            overDown = over;
        }

        catch (Exception e)
        {
            Debug.Log(e);
            throw;
        }

    }

   

    /// <summary>

    /// 返回文件所在目录

    /// </summary>

    /// <param name="fileName"></param>

    private string GetDirectoryName(string fileName)
    {
        // Everything before the last '/' is the folder, so "a/b/c.txt" gives "a/b"; a path with no
        // '/' makes LastIndexOf return -1 and Substring throw.
        return fileName.Substring(0, fileName.LastIndexOf('/'));
    }

    private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {

    }

    /// <summary>
    /// 下载完成
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
    {
        //回调 
       
        if (overDown != null && e.Error == null && !e.Cancelled)
        {
            // The callback fires only for a transfer that ended without error or cancellation; in
            // every case both clients are then cancelled and disposed.
            overDown();
        }
        this.Dispose();
    }

    public void Dispose()
    {
        _webClient.CancelAsync();
        _webClient.Dispose();
        _sClient.CancelAsync();
        _sClient.Dispose();
        GC.Collect();
    }

}


public class MyWebClient : WebClient
{

    public MyWebClient(int timeout)
    {

        this.Timeout = timeout;

    }


    public int Timeout { get; set; }


    protected override WebRequest GetWebRequest(Uri address)
    {

        HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(address);

        // Each request opens its own connection and uses one timeout for both connecting and
        // reading. The no-cache-no-store policy means responses come from the server, not from a
        // local cache.
        request.KeepAlive = false;

        request.Timeout = this.Timeout;

        request.ReadWriteTimeout = this.Timeout;
        request.ServicePoint.ConnectionLimit = 200;

        System.Net.Cache.HttpRequestCachePolicy noCachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);

        request.CachePolicy = noCachePolicy;
        GC.Collect();

        return request;

    }


}
