using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using BestHTTP;

public class zenlanix_PackManager
{
    private static zenlanix_PackManager _instance = null;
    public static zenlanix_PackManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new zenlanix_PackManager();
            }
            return _instance;
        }
    }

    private int progress;
    private Action<int> outProgress;
    private Action outComplete;
    private Action failback;

    public void DownPack(string localpath, Action<int> OnProgress, Action OnComplete, Action fail)
    {
        StartDownload(localpath);
        if (OnProgress != null)
        {
            outProgress = OnProgress;
        }
        if (OnComplete != null)
        {
            outComplete = OnComplete;
        }
        if (fail != null)
        {
            failback = fail;
        }
    }

    public void UnPack(string localpath, Action over)
    {
        string filePath = zenlanix_SystemConst.ResourceFolder + localpath;
        Packer.Unpack(filePath);
        if (over != null)
        {
            over();
        }
    }

    private void OnDownloadProgress(HTTPRequest originalRequest, int downloaded, int downloadLength)
    {
        float per = (float)downloaded / downloadLength;
        progress = (int)(per * 100f);
        if (outProgress != null)
        {
            outProgress(progress);
        }
    }

    private const int ChunkSize = 1048576;//1024*1024
    private void StartDownload(string url)
    {
        string netfile = zenlanix_SystemConst.HotUpdatePath + url;
        Debug.Log("Begin download: " + netfile);
        HTTPRequest request = new HTTPRequest(new Uri(netfile), HTTPMethods.Head, (req, response) =>
        {
            Debug.Log("Head code: " + (response != null ? response.StatusCode.ToString() : "null"));
            if (response == null)
            {
                Debug.LogError("Response null. Server unreachable? Try again later.");
                if (failback != null)
                {
                    failback();
                }
            }
            else if (response.StatusCode == 416) // Requested range not satisfiable
            {
                Debug.LogError("Requested range not satisfiable");
                PlayerPrefs.SetInt("LastDownloadPosition", 0);
                if (failback != null)
                {
                    failback();
                }
            }
            else if (response.StatusCode == 200) // server sent the whole content, not partial content
            {
                Debug.LogError("Partial content doesn't supported by the server, content can be downloaded as a whole.");

                var etags = response.GetHeaderValues("ETag");

                if (etags != null && etags.Count > 0)
                {
                    ifRanges = etags[0];

                    HeadCallback(req, response);
                }
                else if (failback != null)
                {
                    failback();
                }
            }
            else if (response.HasHeaderWithValue("accept-ranges", "none"))
            {
                Debug.LogError("Server doesn't supports the 'Range' header! The file can't be downloaded in parts.");
            }
            else
            {
                // partial content successfully retrieved, starting the next part
                DownloadCallback(req, response);
            }
        });
        int bytePos = PlayerPrefs.GetInt("LastDownloadPosition", 0);
        if (bytePos>0)//取服务器处的下一字节下载
        {
            bytePos = bytePos + 1;
        }
        request.SetRangeHeader(bytePos, bytePos + ChunkSize);
        if (url.IndexOf("Pack/Pack1")>=0)
        {
            request.Tag = "Pack/Pack1.pack";
        }
        else
        {
            request.Tag = "Pack/Pack2.pack";
        }
        request.DisableCache = true;
        request.Send();
    }


    void DownloadCallback(HTTPRequest request, HTTPResponse response)
    {
        if (response == null)
        {
            Debug.LogError("Response null. Server unreachable, or connection lost? Try again later.");
            if (failback != null)
            {
                failback();
            }
            return;
        }

        var contentRange = response.GetRange();

        if (contentRange == null)
        {
            Debug.LogError("No 'Content-Range' header returned from the server!");
            if (failback != null)
            {
                failback();
            }
            return;
        }
        else if (!contentRange.IsValid)
        {
            Debug.LogError("No valid 'Content-Range' header returned from the server!");
            if (failback != null)
            {
                failback();
            }
            return;
        }

        // Ok, the first part(or decendent parts) successfully retrieved.
        if (request.MethodType != HTTPMethods.Head)
        {
            //Append the downloaded bytes into the file. Only the first chunk is not Head!

            string path = zenlanix_SystemConst.ResourceFolder + request.Tag;
            if (!Directory.Exists(Path.GetDirectoryName(path)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
            }

            using (var fs = new FileStream(path, FileMode.Append, FileAccess.Write))
                fs.Write(response.Data, 0, response.Data.Length);

            PlayerPrefs.SetInt("LastDownloadPosition", contentRange.LastBytePos);

            Debug.LogWarning(string.Format("Download Status: {0}-{1}/{2}", contentRange.FirstBytePos, contentRange.LastBytePos, contentRange.ContentLength));

            float per = (float)(contentRange.LastBytePos + 1) / contentRange.ContentLength;
            progress = (int)(per * 100f);
            if (outProgress != null)
            {
                outProgress(progress);
            }

            if (contentRange.LastBytePos == contentRange.ContentLength - 1)
            {
                Debug.LogWarning("Download finished!");

                PlayerPrefs.SetInt("LastDownloadPosition", 0);

                if (outComplete != null)
                {
                    outComplete();
                }
                return;
            }
        }

        // Create and send the new download request
        downloadRequest = new HTTPRequest(request.Uri, HTTPMethods.Get, true, DownloadCallback);

        int bytePos = 0;
        if (request.MethodType != HTTPMethods.Head)
        {
            bytePos = contentRange.LastBytePos + 1;
        }
        else//之前断了线本地已有离线保存
        {
            bytePos = PlayerPrefs.GetInt("LastDownloadPosition", 0);
            if (bytePos>0)
            {
                bytePos = bytePos + 1;
            }
            else if (File.Exists(zenlanix_SystemConst.ResourceFolder + request.Tag))
            {
                File.Delete(zenlanix_SystemConst.ResourceFolder + request.Tag);
            }
        }
        downloadRequest.Tag = request.Tag;
        downloadRequest.SetRangeHeader(bytePos, bytePos + ChunkSize);
        downloadRequest.DisableCache = true;
        // We will use Range header only in this case. It tells the server that we want the bytes not from the beginning.
        // The ifRanges header with ETag version of the file is for to make sure the file on the server is unchanged while we are downloading.
        // If the file changes while we are retrieving it the response will be ether the whole content or 412(Precondition Failed)- in that case the plugin will retry the request without the range header.
        if (!string.IsNullOrEmpty(ifRanges))
        {
            downloadRequest.SetHeader("If-Range", ifRanges);
        }

        downloadRequest.Send();
    }

    public void StopHttp()
    {
        if (downloadRequest == null)
        {
            return;
        }
        downloadRequest.Abort();
        downloadRequest.Clear();
    }

    private string ifRanges = string.Empty;//本地缓存的文件搜索关键
    HTTPRequest downloadRequest;
    void HeadCallback(HTTPRequest request, HTTPResponse response)
    {
        Debug.Log("HeadCallback: "+response);
        if (response == null)
        {
            Debug.LogError("Response null. Server unreachable, or connection lost? Try again later.");
            if (failback != null)
            {
                failback();
            }
            return;
        }

        // Create and send the new download request
        downloadRequest = new HTTPRequest(request.Uri, HTTPMethods.Get, true, DownloadCallback);
        downloadRequest.Tag = request.Tag;
        string path = zenlanix_SystemConst.ResourceFolder + request.Tag;
        int bytePos = PlayerPrefs.GetInt("LastDownloadPosition", 0);
        if (bytePos > 0)
        {//之前断了线本地已有离线保存
            Debug.Log("Last Download to: " + path);
            bytePos = bytePos + 1;
        }
        else
        {
            Debug.Log("F Download to: " + path);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
        downloadRequest.SetRangeHeader(bytePos, bytePos + ChunkSize);
        downloadRequest.DisableCache = true;

        // We will use Range header only in this case. It tells the server that we want the bytes not from the beginning.
        // The ifRanges header with ETag version of the file is for to make sure the file on the server is unchanged while we are downloading.
        // If the file changes while we are retrieving it the response will be ether the whole content or 412(Precondition Failed)- in that case the plugin will retry the request without the range header.
        if (!string.IsNullOrEmpty(ifRanges))
        {
            downloadRequest.SetHeader("If-Range", ifRanges);
        }

        downloadRequest.Send();
    }

    IEnumerator DownLoadFile(string localfilePath)
    {
        HTTPRequestStates state = HTTPRequestStates.Initial;
        while (state != HTTPRequestStates.Finished)
        {
            string netfile = zenlanix_SystemConst.HotUpdatePath + localfilePath;
            string localfile = zenlanix_SystemConst.ResourceFolder + localfilePath;
            float times = Time.realtimeSinceStartup;
            Debug.Log("DownLoadFile=" + netfile);

            HTTPRequest request = new HTTPRequest(new Uri(netfile), true, (req, resp) =>
            {
            })
            .Send();
            request.OnProgress = OnDownloadProgress;
            while (request.State < HTTPRequestStates.Finished)
            {
                yield return new WaitForEndOfFrame();
            }

            string status = string.Empty;
            switch (state = request.State)
            {
                // The request finished without any problem.
                case HTTPRequestStates.Finished:
                    if (request.Response.IsSuccess)
                    {
                        status = "Down OK:" + localfilePath;
                        ITools.Ins.SaveBytes(localfile, request.Response.Data);
                        if (outComplete!=null)
                        {
                            outComplete();
                        }
                    }
                    else
                    {
                        status = string.Format("Request finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}",
                                                request.Response.StatusCode,
                                                request.Response.Message,
                                                request.Response.DataAsText);
                        Debug.LogError(status);
                    }
                    break;

                // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
                case HTTPRequestStates.Error:
                    status = "Request Finished with Error! "+(request.Exception != null ?(request.Exception.Message + "\n" + request.Exception.StackTrace):"No Exception");
                    Debug.LogError(status);
                    break;

                // The request aborted, initiated by the user.
                case HTTPRequestStates.Aborted:
                    status = "Request Aborted!";
                    Debug.LogError(status);
                    break;

                // Ceonnecting to the server timed out.
                case HTTPRequestStates.ConnectionTimedOut:
                    status = "Connection Timed Out!";
                    Debug.LogError(status);
                    break;

                // The request didn't finished in the given time.
                case HTTPRequestStates.TimedOut:
                    status = "Processing the request Timed Out!";
                    Debug.LogError(status);
                    break;
            }
        }

    }

}
