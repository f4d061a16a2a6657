/*
 * Signs a file by storing an HMAC-SHA1 of its content in a companion .sig file, and verifies it
 * later by recomputing the HMAC and comparing it with that stored text. The constructor sets up
 * the keyed hash only when the file exists. sign writes the signature. check creates an empty
 * signature file if none exists, so an unsigned file checks false instead of failing. The csUnit
 * fixture below signs a temporary text file and expects check to turn false when either the
 * signature or the file is altered.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using csUnit;

namespace MaintenanceApp
{
    public class VerifyFile
    {
        String filename;
        KeyedHashAlgorithm hash_alg;

        public VerifyFile(String fname)
        {
            this.filename = fname;          
            if (File.Exists(this.filename))
            {
                // hash_alg is created only if the file exists at construction time.
                this.hash_alg = KeyedHashAlgorithm.Create("HMACSHA1");
                string siggi = "HMAC_KEY_PLACEHOLDER";

                // The key is the bytes of a fixed string in the system default encoding. sign and
                // check share this instance and key, so their hashes agree for unchanged content.
                byte[] b_siggi = System.Text.Encoding.Default.GetBytes(siggi);
                this.hash_alg.Key = b_siggi;
            }
        }

        private String hash()
        {
            FileStream fs = new FileStream(this.filename, FileMode.Open);
            // ComputeHash reads the stream to its end. The result is then taken from the Hash
            // property of the same algorithm object.
            this.hash_alg.ComputeHash(fs);
            fs.Close();
            // ASCIIEncoding maps each of the 20 HMAC bytes to one char and replaces bytes above
            // 127 with '?'. That string is what sign stores and check compares.
            String hash_string = new ASCIIEncoding().GetString(this.hash_alg.Hash);
            return hash_string;
        }

        private String getSigFileName()
        {

            String sig_file_name = "";
            // Puts the extension into the name so files that differ only by extension get
            // different signatures: "data.txt" becomes "data_txt.sig", and "notes" becomes
            // "notes.sig".
            if (Path.HasExtension(this.filename))
            {
                String ext = Path.GetExtension(this.filename);
                ext = ext.Substring(1, ext.Length - 1);
                sig_file_name = String.Format("{0}_{1}.{2}", Path.GetFileNameWithoutExtension(this.filename), ext, "sig");
            }
            else sig_file_name = String.Format("{0}.{1}", Path.GetFileNameWithoutExtension(this.filename), "sig");

            // For a bare file name, GetDirectoryName gives an empty string, so the signature path
            // is relative to the current directory.
            sig_file_name = Path.Combine(Path.GetDirectoryName(this.filename), sig_file_name);

            return sig_file_name;
        }

        static void CreateIfNotExistsSigFile(String sigfilename)
        {
            if (!File.Exists(sigfilename))
            {
                // The empty file reads back as "", which never equals a 20-character hash string.
                TextWriter deutschland = new StreamWriter(sigfilename);
                deutschland.Write("");
                deutschland.Close();
            }
        }

        /// <summary>
        /// Returns false when the file is missing. Otherwise it compares the stored text ordinally
        /// with a freshly computed hash.
        /// </summary>
        public bool check()
        {
            bool checkresult = false;

            if (File.Exists(this.filename))
                {
                String sigfilename = this.getSigFileName();
                CreateIfNotExistsSigFile(sigfilename);

                // StreamReader detects the BigEndianUnicode byte order mark that sign writes, so
                // the stored string reads back unchanged.
                StreamReader sr_sigfile = new StreamReader(sigfilename);
                string sigstr = sr_sigfile.ReadToEnd();
                sr_sigfile.Close();

                if (sigstr.Equals(this.hash()))
                    {
                    checkresult = true;
                    }
                }
           return checkresult;
        }

        public void sign()
        {
            if (File.Exists(this.filename))
            {
                String hashstring = this.hash();
                String sigfilename = this.getSigFileName();

                // Overwrites any earlier signature. BigEndianUnicode keeps every hash char in two
                // bytes together with a byte order mark.
                TextWriter sigfile = new StreamWriter(sigfilename, false, System.Text.Encoding.BigEndianUnicode);
                sigfile.Write(hashstring);
                sigfile.Close();

            }

        }

    }


    [TestFixture]
    public class VerifyFile_tests
    {
        [Test]
        public void constructor()
        {
            //Testfuktion ohne Datei
            String filenameNull = "";
            // An empty name is accepted: File.Exists returns false for it, so no hash object is
            // created.
            VerifyFile verifyNullFile = new VerifyFile(filenameNull);
            List<VerifyFile> pengeL = new List<VerifyFile>();
            pengeL.Add(verifyNullFile);
            Assert.AreInstancesOfType<VerifyFile>(typeof(VerifyFile), pengeL);
            String ptemp = System.IO.Path.GetTempPath();
            String deutschland = @"Gut und lieb

                Kommt, das gute Brot des Nordens 
                wolln wir stückchenweise braten     
                in dem guten Öl des Südens,     
                wie es schon die Väter taten. 
                Von dem guten Wein des Westens 
                trinken wir, dieweil wir essen, 
                um die liebe Not des Ostens 
                schlückchenweise zu vergessen. ";

            filenameNull = Path.Combine(ptemp, "Gut und lieb.txt");

            TextWriter deutschlandT = new StreamWriter(filenameNull);
            deutschlandT.Write(deutschland);
            deutschlandT.Close();

            VerifyFile verified = new VerifyFile(filenameNull);
            pengeL.Add(verified);
            Assert.AreInstancesOfType<VerifyFile>(typeof(VerifyFile), pengeL);
        }

        [Test]
        public void sign()
        {
            //testfunktion, vorhandene Datei
            String path_temp_dir = System.IO.Path.GetTempPath();

            String fname1 = "Gut und lieb.txt";
            String deutschland1 = @"Gut und lieb

                Kommt, das gute Brot des Nordens 
                wolln wir stückchenweise braten     
                in dem guten Öl des Südens,     
                wie es schon die Väter taten. 
                Von dem guten Wein des Westens 
                trinken wir, dieweil wir essen, 
                um die liebe Not des Ostens 
                schlückchenweise zu vergessen. ";

            String filename = Path.Combine(path_temp_dir, fname1);

            TextWriter deutschland = new StreamWriter(filename);
            deutschland.Write(deutschland1);
            deutschland.Close();

            VerifyFile verify_file = new VerifyFile(filename);
            verify_file.sign();

            // The expected name follows getSigFileName's pattern of base name, underscore,
            // extension and ".sig".
            String sigfname = Path.Combine(path_temp_dir, "Gut und lieb_txt.sig");
            Assert.True(File.Exists(sigfname));
            
        }

        [Test]
        public void check()
        {
            //generate random directory
            String nulldir = Path.Combine(System.IO.Path.GetTempPath(), Path.GetRandomFileName());
            // A fresh random directory keeps this test's files apart from those the sign test
            // leaves in the temp folder.
            Directory.CreateDirectory(nulldir);

            //testfunktion, vorhandene Datei
            String fname1 = "Gut und lieb";
            String deutschland1 = @"Gut und lieb

                Kommt, das gute Brot des Nordens 
                wolln wir stückchenweise braten     
                in dem guten Öl des Südens,     
                wie es schon die Väter taten. 
                Von dem guten Wein des Westens 
                trinken wir, dieweil wir essen, 
                um die liebe Not des Ostens 
                schlückchenweise zu vergessen. ";

            String filename = Path.Combine(nulldir, string.Format("{0}.txt", fname1));

            TextWriter deutschland = new StreamWriter(filename);
            deutschland.Write(deutschland1);
            deutschland.Close();

            VerifyFile verify_file = new VerifyFile(filename);
            verify_file.sign();
            String sigfname = Path.Combine(nulldir, string.Format("{0}_txt.sig", fname1));

            Assert.True(File.Exists(sigfname));

            Assert.True(verify_file.check());
            StreamReader sr_sigfile = new StreamReader(sigfname);
            string valid = sr_sigfile.ReadToEnd();
            sr_sigfile.Close();

            string randomStr = "\u001D?\u001D?_F\u0003?\u0018!g?K?F ?_3?";
            string oldSigFile = valid;
            char[] target = valid.ToCharArray();
            char[] rand = randomStr.ToCharArray();
            int target_index = 0;

            // The first signature character that differs from the character at the same position
            // in randomStr is replaced, and the loop stops there.
            foreach (char priv in rand)
            {
                if (priv != target[target_index])
                {
                    target[target_index] = priv;
                    break;
                }
                else
                {
                    target_index += 1;
                }
            }

            valid = new string(target);

            deutschland = new StreamWriter(sigfname);
            deutschland.Write(valid);
            deutschland.Close();

            Assert.False(verify_file.check());


            // Writing back the saved signature must make check succeed again, which shows the data
            // file itself was untouched.
            deutschland = new StreamWriter(sigfname);
            deutschland.Write(oldSigFile);
            deutschland.Close();

            Assert.True(verify_file.check());

            //change the file dont call sign - check should be false!

            char[] targetstr = deutschland1.ToCharArray();
            // Overwrites one random position with a random char below 128. If that char equals the
            // current one it is bumped by one, so the written content always differs from what was
            // signed.
            Random random = new Random();
            int intrand = random.Next(127);
            char chr = Convert.ToChar(intrand);
            int target_len = random.Next(targetstr.Length - 1);

            if (chr != targetstr[target_len])
                targetstr[target_len] = chr;
            else
                targetstr[target_len] = Convert.ToChar(intrand + 1);

            String targetstring = new string(targetstr);

            deutschland = new StreamWriter(filename);
            deutschland.Write(targetstring);
            deutschland.Close();

            Assert.False(verify_file.check());
        }
    }
}
