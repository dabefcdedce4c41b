// Plain stand-in written for this project: the framework's sound manager drives an audio device,
// which is not rebuilt. It keeps the names of the loaded sounds and prints one line for each sound
// it is asked to play, stop or remove, or that the name is not loaded.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;

namespace RENNONEX.Core
{
    public class SoundManager
    {
        private HashSet<string> loaded = new HashSet<string>();

        public void LoadMusic(ContentManager content, string path)
        {
            LoadMusic(content, path, path.Substring(path.LastIndexOf('/') + 1));
        }

        public void LoadMusic(ContentManager content, string path, string name)
        {
            lock (loaded)
                loaded.Add(name);
        }

        public void LoadSong(ContentManager content, string path)
        {
            LoadMusic(content, path);
        }

        public void LoadSound(ContentManager content, string path)
        {
            LoadMusic(content, path);
        }

        public void PlayMusic(string name, bool loop)
        {
            Say(name, loop ? "music plays in a loop" : "music plays");
        }

        public void PlayMusicNew(string name)
        {
            Say(name, "music plays anew");
        }

        public void PlaySong(string name, bool loop, float volume)
        {
            Say(name, "song plays at volume " + volume);
        }

        public void PlaySound(string name)
        {
            Say(name, "sound plays");
        }

        public void StopMusic(string name)
        {
            Say(name, "music stops");
        }

        public void RemoveMusic(string name)
        {
            Remove(name);
        }

        public void RemoveSong(string name)
        {
            Remove(name);
        }

        public void RemoveSound(string name)
        {
            Remove(name);
        }

        private void Remove(string name)
        {
            Say(name, "removed");
            lock (loaded)
                loaded.Remove(name);
        }

        private void Say(string name, string what)
        {
            bool known;
            lock (loaded)
                known = loaded.Contains(name);
            Console.WriteLine(known ? "sound " + name + ": " + what : "sound " + name + ": not loaded");
        }
    }
}
