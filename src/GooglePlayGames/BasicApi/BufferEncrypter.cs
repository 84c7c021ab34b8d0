namespace GooglePlayGames.BasicApi
{
    using System;

    /// <summary>
    /// Delegate to transform a buffer.  Usually used with encryption.
    /// </summary>
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
