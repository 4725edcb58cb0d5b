namespace CalraNex
{
    // Shares the report's screenshot; the phone implements it and Page1 gets it from DependencyService.
    public interface IShare
    {
        void VerificaPermissoes();
        void Share(byte[] imagem);
    }
}
