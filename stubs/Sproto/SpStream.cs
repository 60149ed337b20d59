// Stand-in for the sproto runtime: a byte stream, growable for writing or a window over a buffer for reading.
using System;

public class SpStream
{
    byte[] mBuffer;
    int mStart;
    int mEnd;

    public SpStream()
    {
        mBuffer = new byte[128];
    }

    public SpStream(byte[] buffer, int offset, int length, int size)
    {
        mBuffer = buffer;
        mStart = offset;
        mEnd = offset + length;
    }

    public int Length { get { return mEnd - mStart; } }
    public byte[] Buffer { get { return mBuffer; } }

    public void Reset()
    {
        mEnd = mStart;
    }

    public void Write(short v)
    {
        Write(new byte[] { (byte)(v & 0xff), (byte)((v >> 8) & 0xff) }, 0, 2);
    }

    public void Write(byte[] b, int offset, int count)
    {
        if (mEnd + count > mBuffer.Length)
            Array.Resize(ref mBuffer, Math.Max(mBuffer.Length * 2, mEnd + count));
        System.Buffer.BlockCopy(b, offset, mBuffer, mEnd, count);
        mEnd += count;
    }

    // The unread bytes; the stream is consumed.
    internal byte[] ReadAll()
    {
        byte[] r = new byte[mEnd - mStart];
        System.Buffer.BlockCopy(mBuffer, mStart, r, 0, r.Length);
        mStart = mEnd;
        return r;
    }
}
