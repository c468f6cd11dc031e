/*
 * Loops a raw PCM test file into a PlaySnd player, one buffer per addTestData call. The
 * constructor reads the whole file named by ConfigManager.AudioTestFileName into memory. Each call
 * then passes the next BUFFERSIZE-byte slice to AddData, tagged TESTAUDIO with a rising packet ID.
 * After the file runs out, a run of zero-filled buffers follows before the loop starts over. If no
 * file name is set or the file cannot be opened, audioTestFile stays null and the object does
 * nothing.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace VoiceConf
{
    public class AudioTest
    {
        PlaySnd player;
        FileStream audioTestFile;
        byte[] fileData;
        byte[] silenceBuff;
        int BUFFERSIZE;

        int bytesRead;
        int srcIndex = 0;
        int addSilenceCounter = 0;
        const int silenceFrames = 80;

        String filename;
        private ConfigManager CM;

        long packetId;

        public AudioTest(PlaySnd playerObj, int buffSize)
        {
            player = playerObj;
            this.BUFFERSIZE = buffSize;

            CM = ConfigManager.sGet();
            filename = ConfigManager.AudioTestFileName;
            // A null name ends construction with audioTestFile null, so audioTestFilePresent
            // returns false and addTestData returns at once.
            if (filename == null)
            {
                return;
            }
            try
            {
                audioTestFile = new FileStream(filename, FileMode.Open);
            }
            catch (Exception)
            {
                MessageBox.Show("ERROR in VCA AudioTest: Audio-test inputfile " + filename + " not found!!");
                return;
            }

            silenceBuff = new byte[BUFFERSIZE];
            for (int i = 0; i < BUFFERSIZE; i++)
            {
                silenceBuff[i] = 0;
            }
            fileData = new byte[audioTestFile.Length];
            bytesRead = audioTestFile.Read(fileData, 0, (int)audioTestFile.Length);
            audioTestFile.Close();

            this.packetId = 1;
        }

        ~AudioTest()
        {
        }

        public bool audioTestFilePresent()
        {
            if (audioTestFile != null)
            {
                return true;
            }
            return false;
        }

        public void addTestData() 
        {
            if (audioTestFile == null) 
            {
                return;
            }

            byte[] dataToPlay = new byte[BUFFERSIZE];
            // This needs strictly more than BUFFERSIZE bytes left. With 1000 bytes and BUFFERSIZE
            // 320, slices start at 0, 320 and 640; then 40 bytes remain and the silence phase
            // begins.
            if (fileData.Length - srcIndex > BUFFERSIZE)
            {
                Array.Copy(fileData, srcIndex, dataToPlay, 0, BUFFERSIZE);
                player.AddData(dataToPlay, "TESTAUDIO", this.packetId++, "TESTAUDIO", NetDataLib.FormatterType.PCM_UNCOMPRESSED, false);
                srcIndex += BUFFERSIZE;
            }
            else if (addSilenceCounter++ < silenceFrames)
            {
                // The counter passes for values 0 to 79, so 80 silence buffers go out. The 81st
                // call falls to the reset branch and sends nothing.
                player.AddData(silenceBuff, "TESTAUDIO", this.packetId++, "TESTAUDIO", NetDataLib.FormatterType.PCM_UNCOMPRESSED, false);
            }
            else
            {
                // Both counters are cleared so the next call restarts at the first slice; packetId
                // keeps rising across loops.
                srcIndex = 0;
                addSilenceCounter = 0;
            }
        }
    }
}
