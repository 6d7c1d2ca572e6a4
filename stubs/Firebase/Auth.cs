// Stand-in for Firebase Auth (Firebase.Auth), written from the game's calls: signing in answers the host's one local user (Engine.LocalUserId / LocalUserName) and fails when there is none.
using UnityEngine;

namespace Firebase.Auth
{
    public class Credential
    {
    }

    public static class FacebookAuthProvider
    {
        public static Credential GetCredential(string accessToken) => new Credential();
    }

    public class FirebaseUser
    {
        public string UserId { get; internal set; }

        public string DisplayName { get; internal set; }
    }

    public class FirebaseAuth
    {
        public static FirebaseAuth DefaultInstance { get; } = new FirebaseAuth();

        public FirebaseTask<FirebaseUser> SignInWithCredentialAsync(Credential credential) => new FirebaseTask<FirebaseUser>(() =>
        {
            if (Engine.LocalUserId == null) throw new FirebaseException(401, "no local user to sign in");
            return new FirebaseUser { UserId = Engine.LocalUserId, DisplayName = Engine.LocalUserName };
        });
    }
}
