/*
 * Reads the text of a QR code in a PNG or JPG file: SkiaSharp decodes the image into BGRA pixels
 * and ZXing reads the code from their luminance. A file that is not an image, or an image that
 * holds no code, gives an empty string.
 */
using SkiaSharp;
using ZXing;

namespace FenviFen.VPN.Services.QRCode;

public class QRCodeService
{
    public string ReadQRCodeZXing(string fileName)
    {
        using SKBitmap image = SKBitmap.Decode(fileName);

        if (image is null)
        {
            return string.Empty;
        }

        using SKBitmap pixels = image.Copy(SKColorType.Bgra8888);
        LuminanceSource source = new RGBLuminanceSource(pixels.Bytes, pixels.Width, pixels.Height,
            RGBLuminanceSource.BitmapFormat.BGRA32);

        return new BarcodeReaderGeneric().Decode(source)?.Text ?? string.Empty;
    }
}
