/*
 * Reads a file path from the console, uploads that file to a public QR-code reading service as a
 * multipart form and prints the reply. Main only screens the path's form, while PostFile blocks on
 * the upload and returns either the response body or an error message, so both print the same way.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.IO;

namespace Read_QR_Code_Console
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Please provide url for Upload!");
            string fileName = Console.ReadLine();
            try
            {
                // The FileInfo constructor rejects an empty or malformed path with
                // ArgumentException, and a null from end of input with ArgumentNullException,
                // which this catch also handles; it does not check that the file exists.
                FileInfo f = new System.IO.FileInfo(fileName);
                f.GetType();
            }
            catch(ArgumentException ex)
            {
                Console.WriteLine(ex.Message);
                return;
            }
            string result = PostFile(fileName);
            Console.WriteLine(result);
        }

        public static string PostFile(string filePath)
        {
            string result;
            try
            {
                string url = "http://api.qrserver.com/v1/read-qr-code/";

                using var client = new HttpClient();
                var form = new MultipartFormDataContent();

                using FileStream content = System.IO.File.OpenRead(filePath);

                //We need to convert as stream filed to send data based on content
                StreamContent streamContent = new StreamContent(content);
                // The whole file is buffered in memory before sending.
                ByteArrayContent fileContent = new ByteArrayContent(streamContent.ReadAsByteArrayAsync().Result);
                fileContent.Headers.ContentType = MediaTypeHeaderValue.Parse("multipart/form-data");
                form.Add(fileContent, "file", Path.GetFileName(filePath));
                // PostAsync does not throw on an error status, so an error response body is
                // returned just like a success.
                result = client.PostAsync(url, form).Result.Content.ReadAsStringAsync().Result;
            }
            catch(Exception ex)
            {
                // Failures surfaced through .Result arrive wrapped in AggregateException, so this
                // message is taken from the innermost exception.
                ex = ex.GetBaseException();
                return ex.Message;
            }
            return result;
        }
    }
}
