// Stand-in for System.Speech, which Mono does not have: the speech device is not rebuilt.
// SpeakAsync writes the text it would speak to standard output, on one line.
using System;

namespace System.Speech.Synthesis
{
    public class SpeechSynthesizer
    {
        public void SpeakAsync(string textToSpeak)
        {
            Console.WriteLine(textToSpeak);
        }
    }
}
