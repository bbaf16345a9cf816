{"notilistcnt":1,"notilist":[{"id":"com.example.boxing","url":"http://cross.promo.example/banner"}]}
