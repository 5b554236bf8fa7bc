/*
 * Downloads a pack file in resumable chunks over HTTP with BestHTTP, and separately hands a local
 * file to an unpacker. DownPack sends a HEAD request carrying a Range header; its callback sends
 * null and 416 replies to the failure callback, routes a 200 reply with an ETag to HeadCallback,
 * and passes other usable replies to DownloadCallback. DownloadCallback appends each GET reply to
 * the local file, saves the last byte written in PlayerPrefs under LastDownloadPosition, reports
 * progress and requests the next chunk until the final byte arrives. The saved position lets a
 * later run resume, and a stored ETag is resent as If-Range.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using BestHTTP;
using System.Collections.Generic;

public class PackManager
{
    /// <summary>
    /// Last reported percent, 0 to 100, shared by both progress handlers.
    /// </summary>
    private int progress;
    private Action<int> outProgress;
    private Action outComplete;
    private Action failback;
    /// <summary>
    /// The chunk GET currently in flight, kept so StopHttp can abort it.
    /// </summary>
    HTTPRequest downloadRequest;

    static PackManager _instance = null;
    public static PackManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PackManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Each chunk requests the range from its start position to start plus 1 MiB (1,048,576).
    /// </summary>
    const int ChunkSize = 1024 * 1024;

    /// <summary>
    /// The request is sent before the callbacks are stored, and a null argument leaves any earlier
    /// stored callback in place; the same callbacks serve every later chunk.
    /// </summary>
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
        // localpath is resolved under the resource folder, the same root the chunks are written
        // to.
        string filePath = zenlanix_SystemConst.ResourceFolder + localpath;
        Packer.Unpack(filePath);

        if (over != null)
        {
            over();
        }
    }

    void OnDownloadProgress(HTTPRequest originalRequest, int downloaded, int downloadLength)
    {
        // Percent of the current transfer, truncated: 300 of 1200 bytes gives 25.
        float per = (float)downloaded / downloadLength;
        progress = (int)(per * 100);

        if (outProgress != null)
        {
            outProgress(progress);
        }
    }

    void StartDownload(string url)
    {
        string strURI = zenlanix_SystemConst.HotUpdatePath + url;
        Debug.Log("Begin download: " + strURI);
        // This first request is a HEAD, so DownloadCallback only reads its range and then issues
        // the first GET.
        HTTPRequest request = new HTTPRequest(new Uri(strURI), HTTPMethods.Head, (req, resp) =>
        {
            Debug.Log("Head code: " + (resp != null ? resp.StatusCode.ToString() : "null"));
            if (resp == null)
            {
                Debug.LogError("Response null. Server unreachable? Try again later.");
                if (failback != null)
                {
                    failback();
                }

            }
            else if (resp.StatusCode == 416) // it's not a valid range, the whole file is loaded.
            {
                Debug.LogError("Requested range not satisfiable");
                // A 416 means the saved position lies outside the file, so it is reset to 0 for
                // the next attempt.
                PlayerPrefs.SetInt("LastDownloadPosition", 0);
                if (failback != null)
                {
                    failback();
                }
            }
            else if (resp.StatusCode == 200) // 200, not partial content
            {
                Debug.LogError("Partial content doesn't supported by the server, content can be downloaded as a whole.");

                // A 200 reply ignored the Range header; its ETag is kept for If-Range and
                // HeadCallback starts the chunked GETs.
                List<string> header = resp.GetHeaderValues("ETag");

                if (header != null && header.Count > 0)
                {
                    ifRanges = header[0];

                    HeadCallback(req, resp);
                }
                else if (failback != null)
                {
                    failback();
                }
            }
            else if (resp.HasHeaderWithValue("accept-ranges", "none"))
            {
                // This branch only logs; neither the failure nor the completion callback runs.
                Debug.LogError("Server doesn't supports the 'Range' header! The file can't be downloaded in parts.");
            }
            else // resp is Ok, can continue
            {
                DownloadCallback(req, resp);
            }
        });

        // The saved value is the last byte already written, so resuming starts one past it: a
        // saved 1048576 requests from 1048577; 0 means start from the beginning.
        int lp = PlayerPrefs.GetInt("LastDownloadPosition", 0);
        if (lp > 0)
        {
            lp++;
        }
        request.SetRangeHeader(lp, lp + ChunkSize);
        // Only URLs containing pack/pack get a Tag, and the Tag names the local file every chunk
        // is appended to.
        if (url.IndexOf("pack/pack") >= 0)
        {
            request.Tag = "pack/pack.pack";
        }
        else
        {
            Debug.LogError(url);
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
        }
        else
        {
            HTTPRange range = response.GetRange();

            // Without a usable Content-Range the position of the data is unknown, so the download
            // stops through the failure callback.
            if (range == null)
            {
                //can be null if the server too old
                Debug.LogError("No 'Content-Range' header returned from the server!");
                if (failback != null)
                {
                    failback();
                }
            }
            // or it's a broken Content-Range header
            else if (!range.IsValid)
            {
                Debug.LogError("No valid 'Content-Range' header returned from the server!");
                if (failback != null)
                {
                    failback();
                }
            }
            else
            {
                if (request.MethodType != HTTPMethods.Head)
                {
                    string fullPath = zenlanix_SystemConst.ResourceFolder + request.Tag;
                    if (!Directory.Exists(Path.GetDirectoryName(fullPath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
                    }

                    // Appending assumes the file already ends right before this chunk's first
                    // byte; the saved position is what keeps the two in step.
                    using (FileStream fs = new FileStream(fullPath, FileMode.Append, FileAccess.Write))
                    {
                        fs.Write(response.Data, 0, response.Data.Length);
                    }

                    PlayerPrefs.SetInt("LastDownloadPosition", range.LastBytePos);
                    Debug.LogWarning(string.Format("Download Status: {0}-{1}/{2}", range.FirstBytePos, range.LastBytePos, range.ContentLength));
                    // Percent of the whole file: bytes up to 524287 of a 1048576-byte file give
                    // (524287 + 1) / 1048576, so 50.
                    float per = (float)(range.LastBytePos + 1) / range.ContentLength;
                    progress = (int)(per * 100);
                    if (outProgress != null)
                    {
                        outProgress(progress);
                    }

                    // The last byte index is ContentLength - 1; reaching it resets the saved
                    // position so the next DownPack starts afresh.
                    if (range.LastBytePos == range.ContentLength - 1)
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

                // Each chunk's reply returns to this same method, which chains the download one
                // range at a time.
                downloadRequest = new HTTPRequest(request.Uri, HTTPMethods.Get, true, DownloadCallback);

                int lp = 0;
                if (request.MethodType != HTTPMethods.Head)
                {
                    // After a GET the next range starts right after the last byte received.
                    lp = range.LastBytePos + 1;
                }
                else
                {
                    lp = PlayerPrefs.GetInt("LastDownloadPosition", 0);
                    if (lp > 0)
                    {
                        lp++;
                    }
                    else if (File.Exists(zenlanix_SystemConst.ResourceFolder + request.Tag))
                    {
                        File.Delete(zenlanix_SystemConst.ResourceFolder + request.Tag);
                    }
                }

                downloadRequest.Tag = request.Tag;
                downloadRequest.SetRangeHeader(lp, lp + ChunkSize);
                downloadRequest.DisableCache = true;

                if (!string.IsNullOrEmpty(ifRanges))
                {
                    // If-Range asks the server to send the range only while the ETag still
                    // matches, and the whole entity otherwise.
                    downloadRequest.SetHeader("If-Range", ifRanges);
                }

                downloadRequest.Send();
            }
        }
    }

    public void StopHttp()
    {
        if(downloadRequest == null)
        {
            return;
        }
        // Abort stops the chunk in flight; nothing here clears the saved position, so a later
        // DownPack resumes from it.
        downloadRequest.Abort();
        downloadRequest.Clear();
    }

    /// <summary>
    /// ETag from a 200 HEAD reply; an empty value means no If-Range header is sent.
    /// </summary>
    string ifRanges = string.Empty;
    void HeadCallback(HTTPRequest request, HTTPResponse response)
    {
        Debug.Log("HeadCallback: " + response);
        if (response == null)
        {
            Debug.LogError("Response null. Server unreachable, or connection lost? Try again later.");
            if (failback != null)
            {
                failback();
            }
        }
        else
        {
            // Starts the first GET directly with the same resume rule as DownloadCallback: saved
            // position plus one, or 0 with the old file deleted.
            HTTPRequest nreq = new HTTPRequest(request.Uri, HTTPMethods.Get, true, DownloadCallback);
            downloadRequest = nreq;
            nreq.Tag = request.Tag;
            string fullPath = zenlanix_SystemConst.ResourceFolder + request.Tag;
            int lp = PlayerPrefs.GetInt("LastDownloadPosition", 0);
            if (lp > 0)
            {
                Debug.Log("Last Download to: " + fullPath);
                lp++;
            }
            else
            {
                Debug.Log("F Download to: " + fullPath);
                if (File.Exists(fullPath))
                {
                    File.Delete(fullPath);
                }
            }
            nreq.SetRangeHeader(lp, lp + ChunkSize);
            nreq.DisableCache = true;
            if (!string.IsNullOrEmpty(ifRanges))
            {
                nreq.SetHeader("If-Range", ifRanges);
            }

            nreq.Send();
        }
    }

    /// <summary>
    /// Whole-file alternative: sends one request, polls its state once per frame, and repeats the
    /// request until it ends in Finished, so errors, aborts and timeouts lead to another attempt.
    /// </summary>
    IEnumerator DownLoadFile(string localfilePath)
    {
        HTTPRequestStates _requestStates = HTTPRequestStates.Initial;

        while (_requestStates != HTTPRequestStates.Finished)
        {
            string netfile = zenlanix_SystemConst.HotUpdatePath + localfilePath;
            string localfile = zenlanix_SystemConst.ResourceFolder + localfilePath;

            float times = Time.realtimeSinceStartup;
            Debug.Log("DownLoadFile=" + netfile);
            // The callback does nothing; the outcome is read from request.State once the loop
            // below sees it finish.
            HTTPRequest request = new HTTPRequest(new Uri(netfile), true, (req, resp) =>
            {
                return;
            }).Send();
            request.OnProgress = OnDownloadProgress;

            while (request.State < HTTPRequestStates.Finished)
            {
                yield return new WaitForEndOfFrame();
            }

            string status = string.Empty;
            // Assigning the state here drives the outer loop: Finished ends it even when the
            // server answered with an error status.
            switch (_requestStates = request.State)
            {
                case HTTPRequestStates.Finished:
                    if (request.Response.IsSuccess)
                    {
                        status = "Down OK:" + localfilePath;
                        // The whole body is written at once, replacing any existing file.
                        ITools.Ins.SaveBytes(localfile, request.Response.Data);

                        if (outComplete != null)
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

                case HTTPRequestStates.Error:
                    status = "Request Finished with Error! " + (request.Exception != null ?
                                                            (request.Exception.Message + "\n" + request.Exception.StackTrace) :
                                                            "No Exception");
                    Debug.LogError(status);
                    break;

                case HTTPRequestStates.Aborted:
                    status = "Request Aborted!";
                    Debug.LogError(status);
                    break;

                case HTTPRequestStates.ConnectionTimedOut:
                    status = "Connection Timed Out!";
                    Debug.LogError(status);
                    break;

                case HTTPRequestStates.TimedOut:
                    status = "Processing the request Timed Out!";
                    Debug.LogError(status);
                    break;
            }
        }
    }
}
