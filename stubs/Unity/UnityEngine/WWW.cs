// Stands in for UnityEngine.WWW (legacy download): fetches an http:// URL over the network or
// reads a file:// URL in the background; a coroutine yielding it resumes once it is done.
// error is null on success; text is the body decoded as UTF-8; Dispose lets go of the body.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		readonly string mUrl;
		volatile bool mDone;
		byte[] mBytes = new byte[0];
		string mError;

		public WWW(string url)
		{
			mUrl = url;
			Task.Run(() => Fetch());
		}

		async Task Fetch()
		{
			try
			{
				if (mUrl.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					mBytes = await File.ReadAllBytesAsync(new Uri(mUrl).LocalPath);
				}
				else
				{
					using (HttpResponseMessage response = await sClient.GetAsync(mUrl))
					{
						byte[] body = await response.Content.ReadAsByteArrayAsync();
						if (response.IsSuccessStatusCode)
							mBytes = body;
						else
							mError = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				mError = e.Message;
			}
			mDone = true;
		}

		public string url
		{
			get { return mUrl; }
		}

		public bool isDone
		{
			get { return mDone; }
		}

		public string error
		{
			get { return mDone ? mError : null; }
		}

		public byte[] bytes
		{
			get { return mBytes; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(mBytes); }
		}

		/// <summary>Lets go of the downloaded body.</summary>
		public void Dispose()
		{
			mBytes = new byte[0];
		}
	}
}
