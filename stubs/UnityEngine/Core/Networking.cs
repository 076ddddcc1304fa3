// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest (not Unity's code): a real HTTP GET; a coroutine waiting for it resumes, at the next frame, once it has finished.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		public string text { get; internal set; }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
	}

	public class UnityWebRequest : IDisposable
	{
		private static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private string m_Url;

		public DownloadHandler downloadHandler { get; } = new DownloadHandler();

		public bool isNetworkError { get; private set; }

		public bool isHttpError { get; private set; }

		public string error { get; private set; }

		public static UnityWebRequest Get(string uri) => new UnityWebRequest { m_Url = uri };

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation();
			op.m_Task = Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage response = await s_Client.GetAsync(m_Url))
					{
						downloadHandler.text = await response.Content.ReadAsStringAsync();
						if (!response.IsSuccessStatusCode)
						{
							isHttpError = true;
							error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
						}
					}
				}
				catch (Exception e)
				{
					isNetworkError = true;
					error = e.Message;
				}
			});
			return op;
		}

		/// <summary>The stand-in holds nothing native, so there is nothing to release.</summary>
		public void Dispose()
		{
		}
	}
}
