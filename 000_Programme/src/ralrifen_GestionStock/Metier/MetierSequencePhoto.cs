using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using LoadResources;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace ralrifen_GestionStock.Metier
{
    /// <summary>
    /// Séquence de photos d'une déclinaison (sequencephoto, listesequencephoto dans l'ordre, photo)
    /// </summary>
    public class MetierSequencePhoto
    {
        private readonly IParamsValues _UserParams;
        private readonly List<KeyValuePair<string, TypeMedia>> _Photos = new List<KeyValuePair<string, TypeMedia>>();
        private long? _OldNoSequencePhoto;
        private long _No_SequencePhoto;

        public MetierSequencePhoto(IParamsValues UserParams)
        {
            _UserParams = UserParams;
        }

        /// <summary>
        /// Format d'enregistrement d'une image d'après l'extension du fichier (Jpeg par défaut)
        /// </summary>
        public static ImageFormat GetImageFormat(string Fichier)
        {
            switch (Path.GetExtension(Fichier).ToLower())
            {
                case ".png": return ImageFormat.Png;
                case ".gif": return ImageFormat.Gif;
                case ".bmp": return ImageFormat.Bmp;
                default: return ImageFormat.Jpeg;
            }
        }

        /// <summary>
        /// La séquence remplacée (gardée pour les autres déclinaisons qui la partagent)
        /// </summary>
        public void SetOldNoSequencePhoto(long? No) { _OldNoSequencePhoto = No; }

        /// <summary>
        /// Ajoute la photo d'un fichier local, à la suite
        /// </summary>
        public void AddPhoto(string Fichier, TypeMedia TypeMedia)
        {
            _Photos.Add(new KeyValuePair<string, TypeMedia>(Fichier, TypeMedia));
        }

        public long GetSequencePhotoNoSequencePhoto() { return _No_SequencePhoto; }

        /// <summary>
        /// Écrit une nouvelle séquence avec ses photos, réduites comme à l'import et reprises par leur empreinte
        /// si la même photo est déjà en base
        /// </summary>
        public void Sauvegarde(ContexteMetier Contexte, bool Replication)
        {
            Instructions instructions = new Instructions();
            TClassTable sequence = TClassTable.Creer(Contexte, "sequencephoto", "no_sequencephoto");
            instructions.Add(sequence.Instruction());
            int index = 0;
            foreach (KeyValuePair<string, TypeMedia> p in _Photos)
            {
                byte[] octets;
                using (Image image = Image.FromFile(p.Key))
                    octets = LoadPack.HiResSaveImg(LoadPack.RetailImg(image, _UserParams.LocalComportement.DiaporamaInsertClientPhotoMaxSize), GetImageFormat(p.Key), null);
                string md5 = Md5Hash.HexaHash(octets);
                object no_photo = Contexte.SQLReader(string.Format("SELECT no_photo FROM photo WHERE md5 = '{0}' AND size = {1} LIMIT 1", md5, octets.Length));
                if (no_photo == null)
                {
                    TClassTable photo = TClassTable.Creer(Contexte, "photo", "no_photo");
                    photo["md5"] = md5;
                    photo["size"] = octets.Length;
                    photo["donnees"] = octets;
                    photo["typemedia"] = (int)p.Value;
                    instructions.Add(photo.Instruction());
                    no_photo = photo.No;
                }
                instructions.Add(new InsInsertMagic("listesequencephoto", new Field("no_sequencephoto", sequence.No), new Field("no_photo", no_photo), new Field("index", index++)));
            }
            Contexte.SendToReplicateur(instructions, RepPriorities.HigestWaitGUI, JobTypes.Data, null, false);
            _No_SequencePhoto = sequence.No.Value;
        }
    }
}
