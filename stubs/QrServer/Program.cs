// Stand-in for the QR code reading service at api.qrserver.com: it decodes the uploaded image for real.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using SkiaSharp;
using ZXing;

var app = WebApplication.Create(args);
app.MapPost("/v1/read-qr-code/", (IFormFile file) =>
{
    using SKBitmap decoded = SKBitmap.Decode(file.OpenReadStream());
    using SKBitmap bitmap = decoded?.Copy(SKColorType.Bgra8888);
    Result read = bitmap == null ? null : new BarcodeReaderGeneric().Decode(new RGBLuminanceSource(
        bitmap.Bytes, bitmap.Width, bitmap.Height, RGBLuminanceSource.BitmapFormat.BGRA32));
    var symbol = new { seq = 0, data = read?.Text, error = read == null ? "could not read a QR code" : null };
    return Results.Json(new[] { new { type = "qrcode", symbol = new[] { symbol } } });
}).DisableAntiforgery();
app.Run();
