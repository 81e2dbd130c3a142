// 替身：人脸识别服务。人脸库在内存中；能按base64解码出字节的图片算一张人脸，
// 两张图片字节相同时相似度为100，否则为0。
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace MedicalManage.Stubs
{
    public static class FaceService
    {
        private static readonly ConcurrentDictionary<string, string> library = new ConcurrentDictionary<string, string>();

        public static void Upload(string userId, string image)
        {
            library[userId] = image;
        }

        public static int Detect(string image)
        {
            return Decode(image).Length > 0 ? 1 : 0;
        }

        public static int Match(string image1, string image2)
        {
            byte[] bytes = Decode(image1);
            return bytes.Length > 0 && bytes.SequenceEqual(Decode(image2)) ? 100 : 0;
        }

        /// <summary>
        /// 在人脸库中检索最相似的用户，未匹配时返回null
        /// </summary>
        public static string Search(string image, out int score)
        {
            var best = library.Select(face => new { face.Key, Score = Match(image, face.Value) })
                .OrderByDescending(face => face.Score).FirstOrDefault();
            score = best == null ? 0 : best.Score;
            return score > 0 ? best.Key : null;
        }

        private static byte[] Decode(string image)
        {
            try
            {
                return Convert.FromBase64String(image);
            }
            catch (FormatException)
            {
                return new byte[0];
            }
        }
    }
}
