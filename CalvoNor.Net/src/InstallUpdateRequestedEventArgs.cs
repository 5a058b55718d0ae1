/*
 * Event data that carries a news feed as RTF bytes with an install-update request.
 */
using System;

namespace CalvoNor.Net
{
  public class InstallUpdateRequestedEventArgs : EventArgs
  {
    public byte[] NewsFeedRtf { get; }

    public InstallUpdateRequestedEventArgs(byte[] newsFeedRtf)
    {
      NewsFeedRtf = newsFeedRtf;
    }
  }
}
